namespace DALTATO.Dapper.Constant
{
    /// <summary>
    /// Request type ids of the workflow requests, the same ids as WF_RequestType.RequestTypeId.
    /// </summary>
    public enum EntityRequestTypeEnum
    {
        MonthlyEffectRequest = 27
    }
}

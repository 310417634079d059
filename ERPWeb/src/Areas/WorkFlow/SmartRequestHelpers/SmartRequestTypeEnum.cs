namespace ERPWeb.Areas.WorkFlow.SmartRequestHelpers
{
    /// <summary>The request types the smart-request assistant handles itself, by request type id.</summary>
    public enum SmartRequestTypeEnum
    {
        BonusRequest = (int)Models.Base.RequestType.BonusRequest
    }
}

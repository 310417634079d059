namespace BLL.WorkFlow.Enums
{
    /// <summary>
    /// Request type ids of the request type table (the same ids as Models.Base.RequestType).
    /// </summary>
    public enum RequestTypes
    {
        MaintenanceRequest = 11,
        BonusesRequest = 15,
        OverTimeRequestFinal = 20,
        CompensatoryLeavesOptionOneRestDayRequest = 21,
        CompensatoryLeavesOptionOneRestDayCompensationRequest = 22
    }
}

namespace ERPWeb.Areas.WorkFlow.SmartRequestHelpers
{
    /// <summary>
    /// The request types the smart-request strategies start, as the plain ids the bot responses and
    /// the work-flow API take (the ids of Models.Base.RequestType).
    /// </summary>
    public static class RequestType
    {
        public const int PermissionRequest = (int)Models.Base.RequestType.PermissionRequest;
        public const int ResignationRequest = (int)Models.Base.RequestType.ResignationRequest;
        public const int PenaltyRequest = (int)Models.Base.RequestType.PenaltyRequest;
        public const int RenewContract = (int)Models.Base.RequestType.RenewContract;
    }
}

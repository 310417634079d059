namespace ERPWeb.Areas.WorkFlow.SmartRequestHelpers.SmartRequestStategy
{
    /// <summary>Work-flow request type ids used by the smart-request strategies.</summary>
    public enum WorkFlowRequestType
    {
        FingerPrintRequest = (int)Models.Base.RequestType.FingerPrintRequest,
        CombinedVacationRequest = (int)Models.Base.RequestType.CombinedVacationRequest
    }
}

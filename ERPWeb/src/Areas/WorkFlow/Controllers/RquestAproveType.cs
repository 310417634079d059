namespace ERPWeb.Areas.WorkFlow.Controllers
{
    /// <summary>
    /// The MainType of a request that cancels another (0 is a new request).
    /// </summary>
    public enum RquestAproveType
    {
        FingerPrintRequestCancel = 1
    }
}

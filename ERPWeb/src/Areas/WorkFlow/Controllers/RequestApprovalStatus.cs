namespace ERPWeb.Areas.WorkFlow.Controllers
{
    /// <summary>
    /// The Approved value of a new request signature.
    /// </summary>
    public enum RequestApprovalStatus
    {
        Pending = 0
    }
}

using Models.WorkFlow.Enums;

namespace ERPWeb.Areas.WFAcademic.Controllers
{
    /// <summary>
    /// The decision of a signature on an academic request, as WFRequestStatus.
    /// </summary>
    public enum AccountSignatureStatus
    {
        waiting = WFRequestStatus.Pending,
        Approved = WFRequestStatus.Approved,
        Reject = WFRequestStatus.Rejected
    }
}

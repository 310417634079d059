using Models.WorkFlow;

namespace BLL.WorkFlow
{
    /// <summary>
    /// The Approved value of a signature as the signature screens compare it, as Models.WorkFlow.ApprovalStatus.
    /// </summary>
    public enum SignatureApprovedOptions
    {
        Pending = ApprovalStatus.Pending,
        Approved = ApprovalStatus.Approved,
        Refused = ApprovalStatus.Refused,
        Inverse = ApprovalStatus.Inversed
    }
}

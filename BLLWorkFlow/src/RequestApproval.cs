using Models.WorkFlow;

namespace BLL.WorkFlow
{
    /// <summary>
    /// Values of the Approved and DepartmentApproval columns as the signature screens that name them
    /// RequestApproval compare them, as Models.WorkFlow.ApprovalStatus.
    /// </summary>
    public enum RequestApproval
    {
        Pending = ApprovalStatus.Pending,
        Not_Approved = ApprovalStatus.Pending,
        NA = ApprovalStatus.Undetermined,
        Approved = ApprovalStatus.Approved,
        Rejected = ApprovalStatus.Rejected,
        Inverted = ApprovalStatus.Inversed
    }
}

namespace BLL.WorkFlow.Enums
{
    /// <summary>
    /// The DepartmentApproval of a master request.
    /// </summary>
    public enum MasterRequestStatus
    {
        Pending = 0,
        Approved = 1,
        Rejected = 2
    }
}

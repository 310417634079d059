namespace BLL.WorkFlow
{
    /// <summary>
    /// The DepartmentApproval of a request and the Approved of a signature (WF_RequestStatus: pending,
    /// approved, refused, returned).
    /// </summary>
    public enum WorkFlowStatus
    {
        Pending = 0,
        Approved = 1,
        Refused = 2,
        Inverse = 3
    }
}

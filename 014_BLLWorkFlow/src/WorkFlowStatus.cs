namespace BLL.WorkFlow
{
    /// <summary>
    /// The DepartmentApproval of a request.
    /// </summary>
    public enum WorkFlowStatus
    {
        Pending = 0
    }
}

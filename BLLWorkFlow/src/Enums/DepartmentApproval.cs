namespace BLL.WorkFlow.Enums
{
    /// <summary>
    /// The DepartmentApproval of a request.
    /// </summary>
    public enum DepartmentApproval
    {
        Pending = 0,
        Approved = 1
    }
}

namespace ERPWeb.Areas.WorkFlow.Controllers
{
    /// <summary>
    /// The DepartmentApproval of a request as the signature screens read it: not yet approved,
    /// approved through the track, or refused back to the department employee (the values the
    /// request repositories store: 0 pending, 1 approved, 2 refused).
    /// </summary>
    public enum DepartmentApprovalTypes
    {
        NotApproved = 0,
        Personnel = 1,
        DepartmentEmployee = 2
    }
}

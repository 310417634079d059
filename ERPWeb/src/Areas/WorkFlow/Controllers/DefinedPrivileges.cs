namespace ERPWeb.Areas.WorkFlow.Controllers
{
    /// <summary>
    /// Privilege ids the workflow request screens check outside their own screen privileges.
    /// </summary>
    public enum DefinedPrivileges
    {
        CreateRequestAtPassedDays = 41901 // value not given by the first commit
    }
}

namespace ERPWeb.Areas.WorkFlow.Controllers
{
    /// <summary>
    /// Whom a resignation request mail is written for, which picks its template.
    /// </summary>
    public enum EmailUserType
    {
        SignatuePersone = 0, // value not given by the first commit
        Resignation = 1, // value not given by the first commit
        Employee = 2 // value not given by the first commit
    }
}

namespace ERPWeb.Areas.WorkFlow.Controllers
{
    /// <summary>
    /// The signature decision a request mail is written for, which picks its template.
    /// </summary>
    public enum EmployeeCodeTypes
    {
        OtherCode = 0, // value not given by the first commit
        EmployeeCode = 1, // value not given by the first commit
        ManagerCode = 2 // value not given by the first commit
    }
}

namespace ERPWeb.Helper
{
    /// <summary>
    /// User types of a track step: the employee the request is about (as Models.WorkFlow.UserTypes)
    /// and the postgraduate supervisor.
    /// </summary>
    public enum UserType
    {
        Employee = Models.WorkFlow.UserTypes.Employee,
        PGSupervisor = 7 // value not given by the first commit
    }
}

namespace ERPWeb.Helper
{
    /// <summary>
    /// The user type of a track step that stands for the employee the request is about, as
    /// Models.WorkFlow.UserTypes.
    /// </summary>
    public enum UserType
    {
        Employee = Models.WorkFlow.UserTypes.Employee
    }
}

namespace BLL.Personal
{
    /// <summary>
    /// The user types GetEmployeeByUserType looks an employee up by, as EmployeeUserType.
    /// </summary>
    public enum EmployeeUserTypes
    {
        User = EmployeeUserType.UserEmployee
    }
}

namespace Models.WorkFlow
{
    /// <summary>
    /// User type ids of the track steps.
    /// </summary>
    public enum UserTypes
    {
        Employee = 1,
        Admin = 2,
        Principal = 3,
        EmployeeManager = 4,
        HREmployee = 5
    }
}

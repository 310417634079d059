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
        DirectManager = EmployeeManager,
        HREmployee = 5,
        Client = 6, // value not given by the first commit
        Manager = 7, // value not given by the first commit
        MyProfile = 8 // value not given by the first commit
    }
}

namespace Models.WorkFlow
{
    /// <summary>
    /// The user types a signature screen looks employees up by (GetEmployeeByUserType): Employee is the user
    /// himself; Regular and PartTime choose the e-mail template of a final signature.
    /// </summary>
    public enum CEmployeeTypes
    {
        Regular = 1, // value not given by the first commit
        PartTime = 2, // value not given by the first commit
        Employee = 15
    }
}

namespace Models.Dashboard.Personnel
{
    /// <summary>
    /// The kinds of mail the personnel dashboard sends to an employee (the mail type of the send).
    /// </summary>
    public enum DocumentTypes
    {
        EmployeeBirthday = 1
    }
}

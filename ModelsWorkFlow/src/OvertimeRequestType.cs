namespace Models.WorkFlow
{
    /// <summary>
    /// Whom an overtime request is for: an employee by code (1) or a gender (2).
    /// </summary>
    public enum OvertimeRequestType
    {
        Emloyee = 1,
        Gender = 2
    }
}

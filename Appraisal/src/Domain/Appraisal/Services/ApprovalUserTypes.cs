namespace Domain.Appraisal.Services
{
    /// <summary>
    /// What an employee manages, as the evaluation target search works it out: the first of
    /// location, division, department, section or direct reports that he heads. An employee who
    /// heads none of them is a plain Employee (0).
    /// </summary>
    public enum ApprovalUserTypes
    {
        Employee = 0,
        referrer = 1,
        DivisionApproval = 2,
        DepartmentApproval = 3,
        SectionApproval = 4,
        EmployeeApproval = 5
    }
}

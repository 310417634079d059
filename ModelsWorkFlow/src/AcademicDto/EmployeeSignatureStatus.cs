namespace Models.WorkFlow.AcademicDto
{
    /// <summary>
    /// The decision of a signature on a committee request: waiting, approved or not approved.
    /// </summary>
    public enum EmployeeSignatureStatus
    {
        Wait = 0,
        Approved = 1,
        NotApproved = 2
    }
}

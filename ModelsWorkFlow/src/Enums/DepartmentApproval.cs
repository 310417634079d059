namespace Models.WorkFlow.Enums
{
    /// <summary>
    /// The DepartmentApproval a new request starts with: waiting for the approval of its track (0).
    /// </summary>
    public enum DepartmentApproval
    {
        WithApproval = 0
    }
}

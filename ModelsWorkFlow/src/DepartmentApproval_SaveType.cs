namespace Models.WorkFlow
{
    /// <summary>
    /// The DepartmentApproval a request is saved with before any decision (pending).
    /// </summary>
    public enum DepartmentApproval_SaveType : byte
    {
        defaultValue = 0
    }
}

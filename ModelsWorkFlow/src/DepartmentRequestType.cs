namespace Models.WorkFlow
{
    /// <summary>
    /// The DepartmentApproval a new store request starts with (0, as the requisition form request sets it).
    /// </summary>
    public enum DepartmentRequestType : byte
    {
        NotDepartmentRequest = 0
    }
}

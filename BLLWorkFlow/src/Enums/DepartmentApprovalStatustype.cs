namespace BLL.WorkFlow
{
    /// <summary>
    /// The DepartmentApproval of a master request: Pending until its track is done.
    /// </summary>
    public enum DepartmentApprovalStatustype : byte
    {
        Pending = 0 // value not given by the first commit
    }
}

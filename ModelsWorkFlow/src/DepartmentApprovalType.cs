namespace Models.WorkFlow
{
    /// <summary>
    /// The department approval of a request: a new request starts under progress (0).
    /// </summary>
    public enum DepartmentApprovalType : byte
    {
        UnderProgress = 0,
        Pending = UnderProgress,
        Ordered = 1, // value not given by the first commit
        NotOrdered = 2 // value not given by the first commit
    }
}

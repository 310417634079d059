namespace Models.WorkFlow
{
    /// <summary>
    /// The HR approval of a request: a new request starts under progress (0).
    /// </summary>
    public enum HrApprovalType : byte
    {
        UnderProgress = 0
    }
}

namespace Models.WorkFlow.ApiDto
{
    /// <summary>
    /// The decision of a signature on a request: new (not yet decided, not responded), approved or rejected.
    /// </summary>
    public enum ApprovalType
    {
        New = 0,
        NotResponded = New,
        Approve = 1,
        Reject = 2
    }
}

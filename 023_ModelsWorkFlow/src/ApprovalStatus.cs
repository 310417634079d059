namespace Models.WorkFlow
{
    /// <summary>
    /// The approval state of a request or a signature.
    /// </summary>
    public enum ApprovalStatus
    {
        Pending = 0,
        CurrentRequest = Pending,
        Waiting = Pending,
        Approved = 1,
        Refuse = 2,
        Rejected = Refuse,
        Interrupt = 3
    }
}

namespace Models.WorkFlow
{
    /// <summary>
    /// The approval state of a request or a signature.
    /// </summary>
    public enum ApprovalStatus
    {
        Pending = 0,
        Undetermined = Pending,
        CurrentRequest = Pending,
        Waiting = Pending,
        Approved = 1,
        Refuse = 2,
        Rejected = Refuse,
        Refused = Refuse,
        Interrupt = 3,
        Inversed = Interrupt,
        NeedInverse = Interrupt
    }
}

namespace Models.WorkFlow
{
    /// <summary>
    /// The action taken on a signature step (its Approved value): none yet, approve, refuse.
    /// </summary>
    public enum WFActionType
    {
        None = 0,
        Approve = 1,
        Refuse = 2
    }
}

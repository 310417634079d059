namespace Models.WorkFlow
{
    /// <summary>
    /// The Approved value of a signature step: not yet approved or refused, approved, refused.
    /// </summary>
    public enum ApprovementStatus
    {
        NotApproved = 0,
        Approved = 1,
        Refused = 2
    }
}

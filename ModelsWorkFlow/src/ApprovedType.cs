namespace Models.WorkFlow
{
    /// <summary>
    /// The Approved value of a signature: not decided yet, approved, or not approved.
    /// </summary>
    public enum ApprovedType
    {
        WaitingApproval = 0,
        Approved = 1,
        NotApproved = 2
    }
}

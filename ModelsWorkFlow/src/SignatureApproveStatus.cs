namespace Models.WorkFlow
{
    /// <summary>
    /// The Approved value of a signature step: none yet, approved, refused.
    /// </summary>
    public enum SignatureApproveStatus
    {
        None = 0,
        Approved = 1,
        Refused = 2
    }
}

namespace Models.WorkFlow
{
    /// <summary>
    /// The Approved value of a signature row.
    /// </summary>
    public enum SignatureStatusType
    {
        Approved = 1,
        Refused = 2
    }
}

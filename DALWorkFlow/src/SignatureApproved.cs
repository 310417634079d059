namespace DAL.WorkFlow
{
    /// <summary>
    /// The Approved value of a signature row.
    /// </summary>
    public enum SignatureApproved
    {
        Pending = 0,
        Approved = 1,
        Accept = Approved,
        Refused = 2,
        ReturnForModification = 3
    }
}

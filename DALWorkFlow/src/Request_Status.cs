namespace DAL.WorkFlow
{
    /// <summary>
    /// The approval state of a request or a signature.
    /// </summary>
    public enum Request_Status
    {
        Pending = 0,
        Approved = 1,
        Refused = 2
    }
}

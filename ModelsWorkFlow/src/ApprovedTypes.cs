namespace Models.WorkFlow
{
    /// <summary>
    /// The decision on a request signature (its Approved): pending, accepted, refused or returned to the previous step.
    /// </summary>
    public enum ApprovedTypes : byte
    {
        InProgress = 0,
        Approved = 1,
        Refused = 2,
        Inverse = 3
    }
}

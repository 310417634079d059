namespace Models.WorkFlow
{
    /// <summary>
    /// The approval state of a request or a signature; Modify returns it for modification.
    /// </summary>
    public enum RequestApprove
    {
        Awaiting = 0,
        SelectAction = Awaiting,
        Approved = 1,
        Refused = 2,
        Modify = 3
    }
}

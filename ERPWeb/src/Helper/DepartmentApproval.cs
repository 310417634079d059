namespace ERPWeb.Helper
{
    /// <summary>
    /// The DepartmentApproval of a request that needs no department approval; 0-2 are pending, accepted, refused.
    /// </summary>
    public enum DepartmentApproval
    {
        NonApproved = 0,
        NotConfirmed = NonApproved,
        InProgress = NonApproved,
        // Accepted: the track is done and its after-track recipients are mailed.
        Show = 1,
        TrackReplay = Show,
        Approved = Show,
        Reject = 2,
        NA = 3
    }
}

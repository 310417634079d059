namespace DAL.WorkFlow
{
    /// <summary>
    /// The MainType of a request that cancels another (its track status).
    /// </summary>
    public enum TrackStatus
    {
        Canceled = 1
    }
}

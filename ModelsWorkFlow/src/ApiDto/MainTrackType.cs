namespace Models.WorkFlow.ApiDto
{
    /// <summary>
    /// The MainType of a request on its track: InProgress is the request itself, still open to its
    /// creator's edits while nobody signed it.
    /// </summary>
    public enum MainTrackType : byte
    {
        InProgress = 0
    }
}

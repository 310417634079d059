namespace DAL.WorkFlow
{
    /// <summary>
    /// The MainType of a request: a new request or the request that cancels another.
    /// </summary>
    public enum RequestMainType
    {
        Add = 0,
        NewRequest = Add,
        Cancel = 1,
        CancelPenalty = Cancel
    }
}

namespace Models.WorkFlow
{
    /// <summary>
    /// The MainType of a request: a request that cancels another one.
    /// </summary>
    public enum RequestCategory
    {
        Cancelling = 1
    }
}

namespace Models.WorkFlow
{
    /// <summary>
    /// The MainType of a master request: new, or cancelling another request.
    /// </summary>
    public enum MainRequestStatus
    {
        New = 0,
        Cancel = 1
    }
}

namespace Models.WorkFlow
{
    /// <summary>
    /// The MainType of a casual request.
    /// </summary>
    public enum CasualRequestMainType
    {
        Cancellation = 1
    }
}

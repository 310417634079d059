namespace Models.WorkFlow
{
    /// <summary>
    /// The MainType of a casual request.
    /// </summary>
    public enum CasualRequestMainType
    {
        Normal = 0,
        Cancellation = 1
    }
}

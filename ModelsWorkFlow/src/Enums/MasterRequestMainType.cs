namespace Models.WorkFlow.Enums
{
    /// <summary>
    /// The MainType of a master request: the request itself, or the request that returns (cancels) another.
    /// </summary>
    public enum MasterRequestMainType
    {
        Add = 0,
        Origin = Add,
        Return = 1
    }
}

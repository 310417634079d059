namespace Models.WorkFlow
{
    /// <summary>
    /// The MainType of a master request as the request screens test it: Saved is the request as
    /// it was saved (MasterRequestMainType.Add), not a request that returns another.
    /// </summary>
    public enum MainTypes
    {
        Saved = (int)Enums.MasterRequestMainType.Add
    }
}

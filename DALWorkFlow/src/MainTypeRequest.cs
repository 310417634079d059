namespace DAL.WorkFlow
{
    /// <summary>
    /// The MainType of a request that cancels a resignation.
    /// </summary>
    public enum MainTypeRequest
    {
        Resignation = 1
    }
}

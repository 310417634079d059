namespace DAL.Base45
{
    /// <summary>
    /// Result code of a save that changed no row; it is positive, so callers count it as a
    /// success, as they do a save that changed rows.
    /// </summary>
    public enum OperationsResult
    {
        NoChanges = 1
    }
}

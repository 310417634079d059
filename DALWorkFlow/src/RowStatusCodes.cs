namespace DAL.WorkFlow
{
    /// <summary>
    /// The RowStatusCode of a row.
    /// </summary>
    public enum RowStatusCodes
    {
        Deleted = 2
    }
}

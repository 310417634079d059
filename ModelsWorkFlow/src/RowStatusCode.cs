namespace Models.WorkFlow
{
    /// <summary>
    /// The RowStatusCode of a row.
    /// </summary>
    public enum RowStatusCode
    {
        Deleted = 2
    }
}

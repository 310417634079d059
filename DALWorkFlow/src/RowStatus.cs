namespace DAL.WorkFlow
{
    /// <summary>
    /// The RowStatusCode of a delegation row; every name here is the deleted state.
    /// </summary>
    public enum RowStatus
    {
        Delete = 2,
        Deleted = Delete,
        InActive = Delete,
        Removed = Delete
    }
}

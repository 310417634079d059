namespace DALTATOWeb.Helper
{
    /// <summary>
    /// The approval state a new request starts with at each level: no decision yet.
    /// </summary>
    public enum ApproveState : byte
    {
        None = 0
    }
}

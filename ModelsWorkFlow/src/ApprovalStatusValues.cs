namespace Models.WorkFlow
{
    /// <summary>
    /// The Approved value of a request signature as the older request screens name it (ApprovalStatus).
    /// </summary>
    public enum ApprovalStatusValues
    {
        New = ApprovalStatus.Pending
    }
}

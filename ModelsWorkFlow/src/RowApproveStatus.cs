namespace Models.WorkFlow
{
    /// <summary>
    /// The Approved value a new signature row gets: not yet signed (ApprovalStatus.Pending).
    /// </summary>
    public enum RowApproveStatus
    {
        LeaveWithoutApprove = (int)ApprovalStatus.Pending
    }
}

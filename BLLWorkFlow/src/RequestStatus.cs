namespace BLL.WorkFlow
{
    /// <summary>
    /// Values of the Approved and DepartmentApproval columns (pending, approved, refused, returned for modification) and of the Turn column (current, other, acted on).
    /// </summary>
    public enum RequestStatus
    {
        Pending = 0,
        PendingApproval = Pending,
        Current = Pending,
        Open = Pending,
        UnderProcessing = Pending,
        InProgress = Pending,
        Approved = 1,
        Accepted = Approved,
        Other = Approved,
        Refused = 2,
        RefusedApproved = Refused,
        Returned = 3,
        SignatureNotificationOnly = 1, // the turn of a step acted on, as the signature screens read Turn 1
        Draft = 4 // value not given by the first commit
    }
}

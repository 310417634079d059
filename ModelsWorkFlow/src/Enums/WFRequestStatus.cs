namespace Models.WorkFlow.Enums
{
    /// <summary>
    /// The Approved and DepartmentApproval values of a master request and its signatures; a request or signature is created pending.
    /// </summary>
    public enum WFRequestStatus
    {
        Pending = 0,
        Created = Pending,
        Approved = 1,
        Rejected = 2
    }
}

namespace Models.WorkFlow
{
    /// <summary>
    /// The DepartmentApproval and HRApproval of a request: pending, accepted or refused.
    /// </summary>
    public enum RequestApprovalState
    {
        Pending = 0,
        Accepted = 1,
        Refused = 2
    }
}

namespace Models.WorkFlow
{
    /// <summary>
    /// The Approved, DepartmentApproval and HRApproval value of a request or signature not decided yet.
    /// </summary>
    public enum RequestApprovalTypes : byte
    {
        NotApproved = 0
    }
}

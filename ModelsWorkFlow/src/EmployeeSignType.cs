namespace Models.WorkFlow
{
    /// <summary>
    /// A signer's decision on a request: pending, approved or refused.
    /// </summary>
    public enum EmployeeSignType : byte
    {
        Pending = 0,
        Approved = 1,
        Refused = 2
    }
}

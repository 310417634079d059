namespace BLL.WorkFlow
{
    /// <summary>
    /// The approval state of a request or a signature.
    /// </summary>
    public enum Approval
    {
        Pending = 0,
        Accept = 1,
        Refuse = 2,
        Refused = Refuse,
        InverseApprove = 3
    }
}

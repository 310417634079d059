namespace BLL.Base
{
    /// <summary>
    /// The approval state of a request.
    /// </summary>
    public enum Status
    {
        Pending = 0,
        NotSpecified = Pending,
        Approve = 1,
        Reject = 2
    }
}

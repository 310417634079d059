namespace BLL.Base
{
    /// <summary>
    /// The approval state of a request.
    /// </summary>
    public enum Status
    {
        Pending = 0,
        Approve = 1,
        Reject = 2
    }
}

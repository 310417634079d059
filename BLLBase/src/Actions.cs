namespace BLL.Base
{
    /// <summary>
    /// The decision on a request signature, as the signature repositories store it in Approved
    /// (0 pending, 1 approved, 2 refused, 3 returned to the step before).
    /// </summary>
    public enum Actions
    {
        Pending = 0,
        Approved = 1,
        Refused = 2,
        Forwarded = 3
    }
}

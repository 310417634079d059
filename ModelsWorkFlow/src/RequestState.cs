namespace Models.WorkFlow
{
    /// <summary>
    /// The state of a request or a signature step: pending (a new request, a step not yet signed), approved,
    /// refused, or returned (inverse) to the previous step.
    /// </summary>
    public enum RequestState
    {
        IsPending = 0,
        Pending = IsPending,
        Approved = 1,
        Refused = 2,
        Inverse = 3
    }
}

namespace DALTATO.Integration.SuccessFactor
{
    /// <summary>
    /// State of a request in its track: still waiting for a signature, or through all of them.
    /// </summary>
    public enum WorkFlowActions : byte
    {
        Pending = 0,
        Completed = 1
    }
}

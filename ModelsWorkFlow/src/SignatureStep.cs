namespace Models.WorkFlow
{
    /// <summary>
    /// The state of a request while its signatures go on: still in progress (the next signer has it).
    /// </summary>
    public enum SignatureStep : byte
    {
        In_progress = ApprovedTypes.InProgress
    }
}

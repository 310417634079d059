namespace Models.WorkFlow
{
    /// <summary>
    /// The Approved value of a signature row still waiting for the signer's choice.
    /// </summary>
    public enum SignatureState
    {
        Pending = 0
    }
}

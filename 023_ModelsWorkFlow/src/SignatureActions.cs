namespace Models.WorkFlow
{
    /// <summary>
    /// A signer's action on a signature: approved (1) or refused (2).
    /// </summary>
    public enum SignatureActions : byte
    {
        Approved = 1,
        Refused = 2
    }
}

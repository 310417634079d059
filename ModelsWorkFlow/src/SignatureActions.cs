namespace Models.WorkFlow
{
    /// <summary>
    /// A signer's action on a signature: pending (0), approved (1), refused (2) or sent back to a signer before (3).
    /// </summary>
    public enum SignatureActions : byte
    {
        Approved = 1,
        Refused = 2,
        Pending = 0,
        Accepte_The_Request = Approved,
        Refuse_The_Request = Refused,
        Send_To_Another_Before_Your_Signature = 3
    }
}

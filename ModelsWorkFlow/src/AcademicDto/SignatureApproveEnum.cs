namespace Models.WorkFlow.AcademicDto
{
    /// <summary>
    /// The decision of a signature on a scientific activity request: not yet signed (a future signer), signed or rejected.
    /// </summary>
    public enum SignatureApproveEnum
    {
        FutureSigner = 0,
        Sign = 1,
        Reject = 2
    }
}

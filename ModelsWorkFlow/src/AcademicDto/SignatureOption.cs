namespace Models.WorkFlow.AcademicDto
{
    /// <summary>
    /// The decision of a signature on a sponsorship request: pending, approved or cancelled (refused).
    /// </summary>
    public enum SignatureOption
    {
        Pending = 0,
        Approved = 1,
        Cancelled = 2
    }
}

namespace BLL.WorkFlow
{
    /// <summary>
    /// The decision of a signature as its Approved column stores it: pending, approved, refused or returned to the
    /// previous step (Inverse).
    /// </summary>
    public enum ApprovedSignature
    {
        Pending = 0,
        Approved = 1,
        Refused = 2,
        Inverse = 3
    }
}

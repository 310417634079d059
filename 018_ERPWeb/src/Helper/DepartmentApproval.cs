namespace ERPWeb.Helper
{
    /// <summary>
    /// The DepartmentApproval of a request that needs no department approval; 0-2 are pending, accepted, refused.
    /// </summary>
    public enum DepartmentApproval
    {
        NonApproved = 0,
        NA = 3
    }
}

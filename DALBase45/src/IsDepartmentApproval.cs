namespace DAL.Base45
{
    /// <summary>
    /// The DepartmentApproval value of a request that its last signer approved.
    /// </summary>
    public enum IsDepartmentApproval
    {
        ManagerFinalApproval = 1
    }
}

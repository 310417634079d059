namespace BLL.AdminComm
{
    /// <summary>
    /// The states of an employee transaction (AC_EmpTransaction.EmpTransactionStatusCode).
    /// </summary>
    public enum EmpTransactionStatus
    {
        Pending = 1,
        UpdateRequired = 2,
        Approved = 3,
        Rejected = 4
    }
}

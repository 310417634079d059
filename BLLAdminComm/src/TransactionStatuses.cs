namespace BLL.AdminComm
{
    /// <summary>
    /// The states of a correspondence (AC_Transaction.TransactionStatusCode).
    /// </summary>
    public enum TransactionStatuses : byte
    {
        Draft = 1,
        Sent = 2,
        DepartmentReferral = 3,
        AuthorityReferral = 4,
        ReturnedToAsker = 5,
        Outgoing = 6,
        Revoked = 7,
        Closed = 8
    }
}

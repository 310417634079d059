namespace Models.ERP.INV
{
    /// <summary>
    /// The store transaction types the workflow opens a transaction with (TransactionTypeCode).
    /// </summary>
    public enum TransactionTypeCode
    {
        PendingIssuanceTransaction = 1 // value not given by the first commit
    }
}

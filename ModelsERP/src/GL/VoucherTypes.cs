namespace Models.ERP.GL
{
    /// <summary>
    /// The kinds of cash transaction (CashTransactionTypeCode): receipt, payment and transfer vouchers.
    /// </summary>
    public enum VoucherTypes
    {
        Receipt = 1,
        Payment = 2,
        Transfer = 3
    }
}

namespace Models.Base
{
    /// <summary>
    /// Kind of a cash voucher, by the stored type code (the same codes as CashTransactionTypes).
    /// </summary>
    public enum CashTransactionTypeEnum
    {
        Receipt = 1,
        Payment = 2,
        Transfer = 3
    }
}

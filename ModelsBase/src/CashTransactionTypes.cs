/*
 * Numbered kinds of cash transaction: receipt, payment and transfer.
 */
namespace Models.Base
{
   public enum CashTransactionTypes
    {
        /// <summary>
        /// Numbering starts at 1, so the default zero names no member.
        /// </summary>
        Receiptvoucher = 1,
        PaymentVoucher = 2,
        Transfer = 3
    }
}

/*
 * Pairs an optional transaction status code with a visibility flag.
 */
namespace Models.AdminComm
{
    public class TransactionStatusModel
    {
        public bool IsVisible { get; set; }
        public int? TransactionStatusCode { get; set; }
    }
}

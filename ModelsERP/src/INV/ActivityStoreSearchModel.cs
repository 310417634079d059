/*
 * Carries one row of a per-transaction-type tally: name, code, color text and count.
 */
namespace Models.ERP.INV
{
    public class ActivityStoreSearchModel
    {
        public string TransactionTypeName { get; set; }
        public int TransactionTypeCode { get; set; }
        public string color { get; set; }
        public int TypeStoreCount { get; set; }
    }
}

/*
 * Holds only a transaction category code, which stays null until assigned.
 */
namespace Models.AdminComm
{
    public class TransactionCategoryModel
    {
        public int? TransactionCategoryCode { get; set; }
    }
}

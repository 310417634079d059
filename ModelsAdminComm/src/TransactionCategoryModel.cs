/*
 * A correspondence category with an optional code and two names.
 */
namespace Models.AdminComm
{
    public class TransactionCategoryModel
    {
        public int? TransactionCategoryCode { get; set; }
        public string Name { get; set; }
        public string Arabic_Name { get; set; }
    }
}

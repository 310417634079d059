/*
 * Holds a transaction type's optional code with its name and Arabic name.
 */
namespace Models.AdminComm
{
    public class TransactionTypeModel
    {
        public int? TransactionTypeCode { get; set; }
        public string Arabic_Name { get; set; }
        public string Name { get; set; }
    }
}

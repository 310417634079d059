/*
 * Holds a transaction template's optional code with its name and Arabic name.
 */
namespace Models.AdminComm
{
    public class TransactionTemplateModel
    {
        public int? TransactionTemplateCode { get; set; }
        public string Name { get; set; }
        public string Arabic_Name { get; set; }
    }
}

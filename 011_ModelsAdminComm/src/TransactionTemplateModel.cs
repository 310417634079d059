/*
 * Holds only a transaction template code, which stays null until assigned.
 */
namespace Models.AdminComm
{
    public class TransactionTemplateModel
    {
        public int? TransactionTemplateCode { get; set; }
    }
}

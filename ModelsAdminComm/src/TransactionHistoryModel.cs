/*
 * One history entry of a transaction, holding its change date and a comment.
 */
namespace Models.AdminComm
{
    public class TransactionHistoryModel
    {
        public System.DateTime ChangeDate { get; set; }
        public string Comment { get; set; }
    }
}

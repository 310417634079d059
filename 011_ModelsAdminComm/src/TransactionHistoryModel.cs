namespace Models.AdminComm
{
    public class TransactionHistoryModel
    {
    }
}

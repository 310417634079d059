namespace Models.AdminComm
{
    public class OutgoingTransactionPrepareSaveModel
    {
    }
}

namespace Models.AdminComm
{
    public class TransactionFlowPrepareSaveModel
    {
    }
}

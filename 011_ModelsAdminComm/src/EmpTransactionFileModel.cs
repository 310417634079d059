namespace Models.AdminComm
{
    public class EmpTransactionFileModel
    {
    }
}

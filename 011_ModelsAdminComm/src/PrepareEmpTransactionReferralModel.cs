namespace Models.AdminComm
{
    public class PrepareEmpTransactionReferralModel
    {
    }
}

namespace Models.AdminComm
{
    public class IncomingTransactionReferralPrepareModel
    {
    }
}

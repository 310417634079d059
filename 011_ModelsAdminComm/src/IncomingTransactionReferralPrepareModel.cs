namespace Models.AdminComm
{
    public class IncomingTransactionReferralPrepareModel
    {
        public string TransactionGetByIdDto { get; set; }
        public string Authorities { get; set; }
        public string ActionTypes { get; set; }
    }
}

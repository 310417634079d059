/*
 * Data for referring an incoming transaction: the transaction itself, a list of authorities and
 * the action types.
 */
namespace Models.AdminComm
{
    public class IncomingTransactionReferralPrepareModel
    {
        public TransactionModel TransactionGetByIdDto { get; set; }
        public System.Collections.Generic.List<AuthorityModel> Authorities { get; set; }
        public System.Collections.Generic.List<ActionTypeModel> ActionTypes { get; set; }
    }
}

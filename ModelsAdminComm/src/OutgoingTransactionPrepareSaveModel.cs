/*
 * Data for the outgoing save form; TransactionGetByIdDto starts as an empty TransactionModel, so
 * it is not null unless set to null.
 */
using System.Collections.Generic;

namespace Models.AdminComm
{
    public class OutgoingTransactionPrepareSaveModel
    {
        public TransactionModel TransactionGetByIdDto { get; set; } = new TransactionModel();
        public List<AuthorityModel> UserAuthorities { get; set; }
        public List<ActionTypeModel> ActionTypes { get; set; }
    }
}

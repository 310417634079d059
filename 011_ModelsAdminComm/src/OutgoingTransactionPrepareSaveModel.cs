/*
 * Bundles one TransactionModel with a list of user AuthorityModel entries and a list of
 * ActionTypeModel entries.
 */
using System.Collections.Generic;

namespace Models.AdminComm
{
    public class OutgoingTransactionPrepareSaveModel
    {
        public TransactionModel TransactionGetByIdDto { get; set; }
        public List<AuthorityModel> UserAuthorities { get; set; }
        public List<ActionTypeModel> ActionTypes { get; set; }
    }
}

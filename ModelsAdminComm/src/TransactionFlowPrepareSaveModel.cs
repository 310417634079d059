/*
 * Data for preparing a correspondence reply; the reply starts as a new instance, while the pending
 * and reply authorities and the reply histories stay null until set.
 */
using System.Collections.Generic;

namespace Models.AdminComm
{
    public class TransactionFlowPrepareSaveModel
    {
        public TransactionReplyModel TransactionReplyDto { get; set; } = new TransactionReplyModel();
        public List<AuthorityModel> PendingAuthorities { get; set; }
        public List<AuthorityModel> ReplyAuthorities { get; set; }
        public List<TransactionHistoryModel> TransactionReplyHistories { get; set; }
    }
}

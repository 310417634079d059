using System;

namespace BLL.AdminComm
{
    /// <summary>
    /// A correspondence sent to an authority that has to reply and has not: what the reply reminder
    /// reads of it.
    /// </summary>
    public class PendingTransactionReply
    {
        public int TransactionAuthorityCode { get; set; }
        public int TransactionCode { get; set; }
        public int AuthorityCode { get; set; }
        public string TransactionEncode { get; set; }
        public string Subject { get; set; }
        public string ReleaseAuthority { get; set; }
        public string PriorityDegree { get; set; }
        public DateTime ExportDate { get; set; }
        public DateTime? LastReplyDate { get; set; }
        public DateTime? LastReminderDate { get; set; }
    }
}

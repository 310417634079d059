/*
 * Input for sending an email about a correspondence: target authority, subject, body and a
 * notification link.
 */
namespace Models.AdminComm
{
    public class TransFeatureSendEmailSaveModel
    {
        public int? AuthorityCode { get; set; }
        public string Subject { get; set; }
        public string Body { get; set; }
        public int? TransactionCode { get; set; }
        public string NotificationUrl { get; set; }
    }
}

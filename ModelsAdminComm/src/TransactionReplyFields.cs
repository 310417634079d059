namespace Models.AdminComm
{
    /// <summary>
    /// The values a correspondence reply mail template can show.
    /// </summary>
    public class TransactionReplyFields
    {
        public string TransactionEncode { get; set; }
        public string AuthorityName { get; set; }
        public string CreatedByName { get; set; }
        public string ReplyDate { get; set; }
        public string Comment { get; set; }
    }
}

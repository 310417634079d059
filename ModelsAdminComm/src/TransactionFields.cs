namespace Models.AdminComm
{
    /// <summary>
    /// The values a correspondence (transaction) mail template can show.
    /// </summary>
    public class TransactionFields
    {
        public string TransactionEncode { get; set; }
        public string ReleaseAuthority { get; set; }
        public string TransactionDate { get; set; }
        public string PriorityDegree { get; set; }
        public string TransactionKind { get; set; }
        public string Subject { get; set; }
        public string Body { get; set; }
    }
}

namespace Models.AdminComm
{
    /// <summary>
    /// The values a correspondence reply template (the reply body) can show.
    /// </summary>
    public class TransactionContentFields
    {
        public string Authority { get; set; }
        public string AuthorityContent { get; set; }
    }
}

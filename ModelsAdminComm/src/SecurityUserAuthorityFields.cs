namespace Models.AdminComm
{
    /// <summary>
    /// The values the "authority given to you" mail template can show.
    /// </summary>
    public class SecurityUserAuthorityFields
    {
        public string UserName { get; set; }
        public string AuthorityName { get; set; }
        public string AuthorityNameAr { get; set; }
        public string StartDate { get; set; }
        public string EndDate { get; set; }
    }
}

/*
 * Links a correspondence to an authority, with the authority's name and whether a reply is needed.
 */
namespace Models.AdminComm
{
    public class TransactionAuthorityModel
    {
        public int TransactionCode { get; set; }
        public int? AuthorityCode { get; set; }
        public string AuthorityName { get; set; }
        public bool NeedReply { get; set; }
    }
}

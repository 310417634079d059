/*
 * One authority: an optional code, the location it belongs to, Name and Arabic_Name, and an
 * optional kind code.
 */
namespace Models.AdminComm
{
    public class AuthorityModel
    {
        public int? AuthorityCode { get; set; }
        public int LocationCode { get; set; }
        public string Name { get; set; }
        public string Arabic_Name { get; set; }
        public int? AuthorityKind { get; set; }
    }
}

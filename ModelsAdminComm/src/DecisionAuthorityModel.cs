/*
 * One authority as decisions list it: optional code, Name, Arabic_Name.
 */
namespace Models.AdminComm
{
    public class DecisionAuthorityModel
    {
        public int? AuthorityCode { get; set; }
        public string Name { get; set; }
        public string Arabic_Name { get; set; }
    }
}

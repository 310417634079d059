/*
 * Pairs an optional authority code with a required location code.
 */
namespace Models.AdminComm
{
    public class AuthorityModel
    {
        public int? AuthorityCode { get; set; }
        public int LocationCode { get; set; }
    }
}

/*
 * Pairs a security user code with an authority code.
 */
namespace Models.AdminComm
{
    public class SecurityUserExportAuthorityModel
    {
        public int SecurityUserCode { get; set; }
        public int AuthorityCode { get; set; }
    }
}

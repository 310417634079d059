/*
 * Link row joining one Reports entry to one SecurityUser; ReportCode and SecurityUserCode hold the
 * keys behind the two references.
 */
namespace DAL.Common
{
    public partial class ReportSecurityUser
    {
        public int ReportSecurityUserCode { get; set; }
        public int ReportCode { get; set; }
        public int SecurityUserCode { get; set; }
    
        public virtual Reports Report { get; set; }
        public virtual SecurityUser SecurityUser { get; set; }
    }
}

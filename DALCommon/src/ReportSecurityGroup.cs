/*
 * Link row joining one Reports entry to one SecurityGroup; ReportCode and SecurityGroupCode hold
 * the keys behind the two references.
 */
namespace DAL.Common
{
    public partial class ReportSecurityGroup
    {
        public int ReportSecurityGroupCode { get; set; }
        public int ReportCode { get; set; }
        public int SecurityGroupCode { get; set; }
    
        public virtual Reports Report { get; set; }
        public virtual SecurityGroup SecurityGroup { get; set; }
    }
}

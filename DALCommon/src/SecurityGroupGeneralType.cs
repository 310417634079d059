/*
 * Link row joining a security group to a GeneralType, whose code is a byte rather than an int.
 */
namespace DAL.Common
{
    public partial class SecurityGroupGeneralType
    {
        public int SecurityGroupGeneralTypeCode { get; set; }
        public int SecurityGroupCode { get; set; }
        public byte GeneralTypeCode { get; set; }
    
        public virtual GeneralType GeneralType { get; set; }
        public virtual SecurityGroup SecurityGroup { get; set; }
    }
}

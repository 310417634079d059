/*
 * Link row joining a security group to a Level, which is keyed by a byte code.
 */
namespace DAL.Common
{
    public partial class SecurityGrouplevel
    {
        public int SecurityGrouplevelCode { get; set; }
        public int SecurityGroupCode { get; set; }
        public byte LevelCode { get; set; }
    
        public virtual Level Level { get; set; }
        public virtual SecurityGroup SecurityGroup { get; set; }
    }
}

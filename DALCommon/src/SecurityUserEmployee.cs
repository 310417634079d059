/*
 * Link row tying a user to an employee at a byte location code, with a FullOption flag; all three
 * codes are required and each has a navigation reference.
 */
namespace DAL.Common
{
    public partial class SecurityUserEmployee
    {
        public int SecurityUserEmployeeCode { get; set; }
        public int SecurityUserCode { get; set; }
        public int EmployeeCode { get; set; }
        public byte LocationCode { get; set; }
        public bool FullOption { get; set; }
    
        public virtual Employee Employee { get; set; }
        public virtual Location Location { get; set; }
        public virtual SecurityUser SecurityUser { get; set; }
    }
}

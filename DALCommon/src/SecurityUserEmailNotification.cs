/*
 * Link row in which each entry ties one user to one EmailTemplateType by their codes.
 */
namespace DAL.Common
{
    public partial class SecurityUserEmailNotification
    {
        public int SecurityUserEmailNotificationCode { get; set; }
        public int SecurityUserCode { get; set; }
        public int EmailTemplateTypeCode { get; set; }
    
        public virtual EmailTemplateType EmailTemplateType { get; set; }
        public virtual SecurityUser SecurityUser { get; set; }
    }
}

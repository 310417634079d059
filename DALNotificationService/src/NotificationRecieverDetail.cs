namespace DAL.NotificationService
{
    using System;
    using System.Collections.Generic;
    using System.ComponentModel.DataAnnotations;
    using System.ComponentModel.DataAnnotations.Schema;

    /// <summary>
    /// A receiver of a notification kind: a user type as To (1), Cc (2) or Bcc (3), and fixed addresses.
    /// </summary>
    [Table("NotificationRecieverDetail")]
    public partial class NotificationRecieverDetail
    {
        [Key]
        public int NotificationRecieverDetailCode { get; set; }
        public int NotificationTemplateTypeCode { get; set; }
        public int NotificationUserTypeCode { get; set; }
        public byte RecieverType { get; set; }
        public string SpecifiedEmails { get; set; }

        public virtual NotificationTemplateType NotificationTemplateType { get; set; }
        public virtual NotificationUserType NotificationUserType { get; set; }
    }
}

namespace DAL.NotificationService
{
    using System;
    using System.Collections.Generic;
    using System.ComponentModel.DataAnnotations;
    using System.ComponentModel.DataAnnotations.Schema;

    /// <summary>
    /// A kind of notification: when it fires (timing, duration and its unit, a reminder window), which
    /// employees it covers (NotificationTypeCondition, SQL added after the employee query), the channels it
    /// uses and the mail account it sends from (the password stored encrypted, see EncryptAndDecrypt).
    /// </summary>
    [Table("NotificationTemplateType")]
    public partial class NotificationTemplateType
    {
        public NotificationTemplateType()
        {
            this.NotificationTemplates = new HashSet<NotificationTemplate>();
            this.NotificationRecieverDetails = new HashSet<NotificationRecieverDetail>();
            this.NotificationFlags = new HashSet<NotificationFlag>();
        }

        [Key]
        [DatabaseGeneratedAttribute(DatabaseGeneratedOption.None)]
        public int NotificationTemplateTypeCode { get; set; }
        public string Name { get; set; }
        public string Arabic_Name { get; set; }
        public int? NotificationTiming { get; set; }
        public int Duration { get; set; }
        public int? DurationType { get; set; }
        public int? ReminderDuration { get; set; }
        public decimal? MinVacationBalance { get; set; }
        public string NotificationTypeCondition { get; set; }
        public bool EnableAttachment { get; set; }
        public bool IsSendEmailNotifications { get; set; }
        public bool IsSendWhatsAppNotifications { get; set; }
        public bool IsSendRealTimeMobileNotifications { get; set; }
        public bool? IsSendToOldManager { get; set; }
        public bool HaveUserAccount { get; set; }
        public string SenderHostName { get; set; }
        public int? SenderPort { get; set; }
        public string SenderName { get; set; }
        public string SenderFrom { get; set; }
        public string SenderUserName { get; set; }
        public string SenderPassword { get; set; }
        public bool EnableSsl { get; set; }

        public virtual ICollection<NotificationTemplate> NotificationTemplates { get; set; }
        public virtual ICollection<NotificationRecieverDetail> NotificationRecieverDetails { get; set; }
        public virtual ICollection<NotificationFlag> NotificationFlags { get; set; }
    }
}

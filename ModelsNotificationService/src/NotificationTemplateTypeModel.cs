/*
 * Describes one notification kind with its settings and child rows, keyed by
 * NotificationTemplateTypeCode, which the template and receiver rows also carry. Schedule fields,
 * channel switches and the mail account settings sit side by side in one flat object.
 */
using System.Collections.Generic;

namespace Models.NotificationService
{
    /// <summary>
    /// A kind of notification (missing sign-in, birthday, payslip ...): when it fires, how it is sent
    /// (mail, WhatsApp, mobile push), the mail account it is sent from, its templates and its receivers.
    /// </summary>
    public class NotificationTemplateTypeModel
    {
        public int NotificationTemplateTypeCode { get; set; }
        public string Name { get; set; }
        public string Arabic_Name { get; set; }
        /// <summary>
        /// Holds a NotificationTimingEnum value as an int; null means no timing is set.
        /// </summary>
        public int? NotificationTiming { get; set; }
        /// <summary>
        /// A count in the unit that DurationType gives as a NotificationDurationEnum value:
        /// Duration 2 with DurationType 2 means two hours, and with DurationType 3 two days.
        /// </summary>
        public int Duration { get; set; }
        public int? DurationType { get; set; }
        public decimal? MinVacationBalance { get; set; }
        public string NotificationTypeCondition { get; set; }
        public bool EnableAttachment { get; set; }
        public bool IsSendEmailNotifications { get; set; }
        public bool IsSendWhatsAppNotifications { get; set; }
        public bool IsSendRealTimeMobileNotifications { get; set; }
        public bool? IsSendToOldManager { get; set; }
        public bool HaveUserAccount { get; set; }
        /// <summary>
        /// From here to EnableSsl: the mail server and account that this kind's mail is sent from.
        /// </summary>
        public string SenderHostName { get; set; }
        public int SenderPort { get; set; }
        public string SenderName { get; set; }
        public string SenderFrom { get; set; }
        public string SenderUserName { get; set; }
        public string SenderPassword { get; set; }
        public bool EnableSsl { get; set; }
        public bool IsApply { get; set; }
        public string TestSendEmailTo { get; set; }
        public string TestSendWhatsApp { get; set; }
        public string TestSendNotification { get; set; }
        public List<NotificationTemplateModel> NotificationTemplate { get; set; } = new List<NotificationTemplateModel>();
        public List<NotificationRecieverDetailModel> NotificationRecieverDetails { get; set; } = new List<NotificationRecieverDetailModel>();
    }
}

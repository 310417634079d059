namespace Models.NotificationService
{
    /// <summary>
    /// The text of a notification kind: mail subject and body, and the short push/WhatsApp bodies
    /// in both languages. Bodies are Razor templates over the kind's Fields model.
    /// </summary>
    public class NotificationTemplateModel
    {
        public int? NotificationTemplateCode { get; set; }
        public string Name { get; set; }
        public string Arabic_Name { get; set; }
        public int NotificationTemplateTypeCode { get; set; }
        public string NotificationTemplateTypeName { get; set; }
        public string Subject { get; set; }
        public string Body { get; set; }
        public string NotificationBody { get; set; }
        public string NotificationBody_Arabic { get; set; }
        public bool IsDefault { get; set; }
    }
}

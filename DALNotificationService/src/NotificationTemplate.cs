namespace DAL.NotificationService
{
    using System;
    using System.Collections.Generic;
    using System.ComponentModel.DataAnnotations;
    using System.ComponentModel.DataAnnotations.Schema;

    /// <summary>
    /// The text of a notification kind: mail subject and body and the short push bodies (Razor templates).
    /// </summary>
    [Table("NotificationTemplate")]
    public partial class NotificationTemplate
    {
        [Key]
        public int NotificationTemplateCode { get; set; }
        public string Name { get; set; }
        public string Arabic_Name { get; set; }
        public int NotificationTemplateTypeCode { get; set; }
        public string Subject { get; set; }
        public string Body { get; set; }
        public string NotificationBody { get; set; }
        public string NotificationBody_Arabic { get; set; }
        public bool IsDefault { get; set; }

        public virtual NotificationTemplateType NotificationTemplateType { get; set; }
    }
}

namespace DAL.NotificationService
{
    using System;
    using System.Collections.Generic;
    using System.ComponentModel.DataAnnotations;
    using System.ComponentModel.DataAnnotations.Schema;

    /// <summary>
    /// A push or WhatsApp message sent to an employee (SendBy: see the Firebase SendByEnum).
    /// </summary>
    [Table("NotificationServiceLog")]
    public partial class NotificationServiceLog
    {
        [Key]
        public int NotificationServiceLogCode { get; set; }
        public int EmployeeCode { get; set; }
        public byte? SendBy { get; set; }
        public string Message { get; set; }
        public DateTime CreationDate { get; set; }
        public int NotificationTemplateTypeCode { get; set; }
    }
}

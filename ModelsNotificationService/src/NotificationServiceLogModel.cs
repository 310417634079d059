using System;

namespace Models.NotificationService
{
    /// <summary>
    /// A push or WhatsApp message the notification service sent to an employee.
    /// </summary>
    public class NotificationServiceLogModel
    {
        public int NotificationServiceLogCode { get; set; }
        public int EmployeeCode { get; set; }
        public string EmployeeName { get; set; }
        public string UserImage { get; set; }
        public byte? SendBy { get; set; }
        public DateTime CreationDate { get; set; }
        public string Message { get; set; }
        public int NotificationTemplateTypeCode { get; set; }
        public string NotificationTemplateTypeName { get; set; }
    }
}

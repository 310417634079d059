namespace Models.NotificationService
{
    /// <summary>
    /// Who receives a notification kind: a user type resolved per employee (the employee, the
    /// manager ...) as To, Cc or Bcc, plus fixed addresses (comma separated).
    /// </summary>
    public class NotificationRecieverDetailModel
    {
        public int NotificationRecieverDetailCode { get; set; }
        public int NotificationTemplateTypeCode { get; set; }
        public int NotificationUserTypeCode { get; set; }
        public byte RecieverType { get; set; }
        public string SpecifiedEmails { get; set; }
    }
}

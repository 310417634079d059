namespace NotificationService.Appraisal.Models
{
    /// <summary>
    /// A user an evaluation notice goes to, and whether (and where) they take notices by mail.
    /// </summary>
    public class NotificationUserRow
    {
        public int SecurityUserCode { get; set; }
        public int? EmployeeCode { get; set; }
        public string Name { get; set; }
        public string Email { get; set; }
        public bool RecieveEmailNotifications { get; set; }
    }
}

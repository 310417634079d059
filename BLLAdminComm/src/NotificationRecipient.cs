namespace BLL.AdminComm
{
    /// <summary>
    /// A user a correspondence notification goes to, and whether (and where) they take it by mail.
    /// </summary>
    public class NotificationRecipient
    {
        public int SecurityUserCode { get; set; }
        public string Name { get; set; }
        public string Email { get; set; }
        public bool RecieveEmailNotifications { get; set; }
    }
}

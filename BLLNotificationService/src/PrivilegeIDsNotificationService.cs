namespace BLL.NotificationService
{
    /// <summary>
    /// The privileges of the notification service screens that no general privilege list holds.
    /// </summary>
    public enum PrivilegeIDsNotificationService
    {
        SystemConfig = 5001
    }
}

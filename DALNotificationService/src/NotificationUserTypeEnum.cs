namespace DAL.NotificationService
{
    /// <summary>
    /// The kinds of receiver (NotificationUserType rows): the employee the notification is about, their
    /// direct manager, and the system user, which no screen offers as a receiver.
    /// </summary>
    public enum NotificationUserTypeEnum
    {
        Employee = 1,
        DirectManager = 2,
        System = 3
    }
}

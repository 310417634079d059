namespace Models.NotificationService
{
    /// <summary>
    /// The unit of NotificationTemplateType.Duration.
    /// </summary>
    public enum NotificationDurationEnum
    {
        Minute = 1,
        Hour = 2,
        Day = 3
    }
}

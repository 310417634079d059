namespace Models.NotificationService
{
    /// <summary>
    /// When a notification kind fires (NotificationTemplateType.NotificationTiming, the look-up values
    /// of EmailLookup.EmailTimingType).
    /// </summary>
    public enum NotificationTimingEnum
    {
        OnPreviousState = 1,
        RegularEmail = 2,
        AfterShift = 3,
        BeforeDate = 4,
        AfterDate = 5
    }
}

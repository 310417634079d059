namespace Models.NotificationService
{
    /// <summary>
    /// Which limit a time-permission notification is about (NotificationFlag.NotificationKind).
    /// </summary>
    public enum NotificationKindEnum : byte
    {
        ExceedCountPerDay = 1,
        ExceedCountPerMonth = 2
    }
}

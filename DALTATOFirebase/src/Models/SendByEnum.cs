namespace DALTATO.Firebase.Models
{
    /// <summary>
    /// The channels a logged notification went by (NotificationServiceLog.SendBy).
    /// </summary>
    public enum SendByEnum
    {
        ByEmail = 1,
        ByWhatsApp = 2,
        ByFCM = 3,
        Both = 4
    }
}

namespace DAL.NotificationService
{
    /// <summary>
    /// How a receiver of a notification kind gets the mail (NotificationRecieverDetail.RecieverType).
    /// </summary>
    public enum NotificationRecieverTypesEnum : byte
    {
        To = 1,
        CC = 2,
        BCC = 3
    }
}

namespace Models.NotificationService
{
    /// <summary>
    /// A kind of receiver of notifications.
    /// </summary>
    public class NotificationUserTypeModel
    {
        public int NotificationUserTypeCode { get; set; }
        public string Name { get; set; }
    }
}

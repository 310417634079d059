namespace Models.NotificationService
{
    /// <summary>
    /// One value of a notification look-up list (timing, duration unit).
    /// </summary>
    public class NotificationLookupModel
    {
        public int LookupDetailCode { get; set; }
        public string Name { get; set; }
    }
}

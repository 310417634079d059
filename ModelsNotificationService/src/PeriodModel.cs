namespace Models.NotificationService
{
    /// <summary>
    /// A salary month.
    /// </summary>
    public class PeriodModel
    {
        public byte PeriodCode { get; set; }
        public string Name { get; set; }
    }
}

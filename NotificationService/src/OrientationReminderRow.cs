namespace NotificationService
{
    using System;

    /// <summary>
    /// An open orientation, a user whose employee it is shown to, and where that employee stands with it
    /// (when they closed it, when they were last reminded). Dapper fills it by column name.
    /// </summary>
    public class OrientationReminderRow
    {
        public int OrientationCode { get; set; }
        public string Name { get; set; }
        public string Arabic_Name { get; set; }
        public DateTime DisplayFromHiringDate { get; set; }
        public int SecurityUserCode { get; set; }
        public DateTime? HiringDate { get; set; }
        public DateTime? ClosingDate { get; set; }
        public DateTime? LastReminderDate { get; set; }
    }
}

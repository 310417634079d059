namespace Models.NotificationService
{
    /// <summary>
    /// The values a vacation-balance mail template can show.
    /// </summary>
    public class VactionDueFields
    {
        public string VactionDueMonth { get; set; }
        public string EmployeeCode { get; set; }
        public string EmployeeName { get; set; }
        public string EmployeeArabicName { get; set; }
    }
}

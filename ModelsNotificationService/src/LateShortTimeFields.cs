namespace Models.NotificationService
{
    /// <summary>
    /// The values a late-arrival or early-departure template can show.
    /// </summary>
    public class LateShortTimeFields
    {
        public string EmployeeCode { get; set; }
        public string EmployeeName { get; set; }
        public string EmployeeArabicName { get; set; }
        public string SectionName { get; set; }
        public string SectionNameAr { get; set; }
        public string DepartmentName { get; set; }
        public string DepartmentNameAr { get; set; }
        public int MinutesCount { get; set; }
        public string EventDate { get; set; }
    }
}

namespace Models.NotificationService
{
    /// <summary>
    /// The values a birthday template can show.
    /// </summary>
    public class BirthDayFields
    {
        public string EmployeeCode { get; set; }
        public string EmployeeName { get; set; }
        public string EmployeeArabicName { get; set; }
        public string SectionName { get; set; }
        public string SectionNameAr { get; set; }
        public string DepartmentName { get; set; }
        public string DepartmentNameAr { get; set; }
        public string BirthDate { get; set; }
    }
}

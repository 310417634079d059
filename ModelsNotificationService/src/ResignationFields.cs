namespace Models.NotificationService
{
    /// <summary>
    /// The values a resignation template can show.
    /// </summary>
    public class ResignationFields
    {
        public string EmployeeCode { get; set; }
        public string EmployeeName { get; set; }
        public string EmployeeArabicName { get; set; }
        public string SectionName { get; set; }
        public string SectionNameAr { get; set; }
        public string DepartmentName { get; set; }
        public string DepartmentNameAr { get; set; }
        public string ResignationName { get; set; }
        public string ResignationNameAr { get; set; }
        public string ResignationDate { get; set; }
    }
}

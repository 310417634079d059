namespace Models.NotificationService
{
    /// <summary>
    /// The values a departmental-change (promotion) template can show.
    /// </summary>
    public class DepartmentalChangeFields
    {
        public string EmployeeCode { get; set; }
        public string EmployeeName { get; set; }
        public string EmployeeArabicName { get; set; }
        public string SectionName { get; set; }
        public string SectionNameAr { get; set; }
        public string DepartmentName { get; set; }
        public string DepartmentNameAr { get; set; }
        public string PromotionDate { get; set; }
        public string OldPosition { get; set; }
        public string NewPosition { get; set; }
        public string OldLevel { get; set; }
        public string NewLevel { get; set; }
        public string OldSalary { get; set; }
        public string NewSalary { get; set; }
        public string OldLocation { get; set; }
        public string NewLocation { get; set; }
        public string OldSection { get; set; }
        public string NewSection { get; set; }
    }
}

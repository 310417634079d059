namespace Models.Dashboard.Personnel
{
    /// <summary>
    /// The values a birthday mail template shows: the employee, the organisation, the direct manager and the birth date.
    /// </summary>
    public class EmployeeBirthDayFields
    {
        public string EmployeeCode { get; set; }
        public string EmployeeName { get; set; }
        public string EmployeeNameAr { get; set; }
        public string DepartmentName { get; set; }
        public string DepartmentNameAr { get; set; }
        public string SectionName { get; set; }
        public string SectionNameAr { get; set; }
        public string DirectManagerName { get; set; }
        public string DirectManagerNameAr { get; set; }
        public string BirthDate { get; set; }
    }
}

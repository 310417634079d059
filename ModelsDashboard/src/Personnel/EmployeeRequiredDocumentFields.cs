namespace Models.Dashboard.Personnel
{
    /// <summary>
    /// The values a required-document mail template shows: the employee, the organisation, the direct manager and the document asked for.
    /// </summary>
    public class EmployeeRequiredDocumentFields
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
        public string RequiredDocumentName { get; set; }
        public string RequiredDocumentNameAR { get; set; }
    }
}

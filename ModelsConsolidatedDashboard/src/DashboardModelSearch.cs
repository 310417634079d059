namespace Models.ConsolidatedDashboard
{
    /// <summary>
    /// The filters of a branch's consolidated dashboard details; code lists are comma-separated strings as the queries split them.
    /// </summary>
    public class DashboardModelSearch
    {
        public int BranchCode { get; set; }
        public string BranchName { get; set; }
        public int? PYear { get; set; }
        public int? Period { get; set; }
        public string SectionCodes { get; set; }
        public string EmployeeCodes { get; set; }
        public string CountryCode { get; set; }
        public int? EmployeeStatusId { get; set; }
        public string DivisionCode { get; set; }
        public string DepartmentCode { get; set; }
        public string SectionCode { get; set; }
        public string PositionCode { get; set; }
    }
}

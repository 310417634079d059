namespace Models.ConsolidatedDashboard
{
    /// <summary>
    /// Employees and total salaries of a central department in one branch.
    /// </summary>
    public class TotalSalariesReportModel
    {
        public string DepartmentCode { get; set; }
        public string DepartmentName { get; set; }
        public int EmpCount { get; set; }
        public double TotalSalaries { get; set; }
    }
}

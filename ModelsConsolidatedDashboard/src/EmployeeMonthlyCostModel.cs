namespace Models.ConsolidatedDashboard
{
    /// <summary>
    /// Employees, total salaries and the company's social insurance share of a central department of one branch in a payroll month.
    /// </summary>
    public class EmployeeMonthlyCostModel
    {
        public string DepartmentCode { get; set; }
        public string DepartmentName { get; set; }
        public int EmpCount { get; set; }
        public double TotalSalaries { get; set; }
        public double CompanyShare { get; set; }
    }
}

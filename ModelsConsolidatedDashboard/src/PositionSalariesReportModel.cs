namespace Models.ConsolidatedDashboard
{
    /// <summary>
    /// Employees and salaries of a position in a central department of one branch; AveragePosSalaries is the salary, or its range when several hold the position.
    /// </summary>
    public class PositionSalariesReportModel
    {
        public string DepartmentCode { get; set; }
        public string PositionCode { get; set; }
        public string PositionName { get; set; }
        public int EmpCount { get; set; }
        public double PosSalaries { get; set; }
        public string AveragePosSalaries { get; set; }
    }
}

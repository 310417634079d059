/*
 * A pivoted row of one central department with employee count and total salaries in five fixed
 * branch slots, matched by the 1 to 5 suffix. The row has no date column, so it does not carry the
 * period the totals cover.
 */
namespace Models.ConsolidatedDashboard
{
    /// <summary>
    /// A central department with the employees and total salaries of up to five branches.
    /// </summary>
    public class TotalDepartmentSalariesReportModel
    {
        public string DepartmentCode { get; set; }
        public string DepartmentName { get; set; }
        public string BranchName1 { get; set; }
        public int EmpCountB1 { get; set; }
        /// <summary>
        /// Totals are double, so adding the five slots can carry binary rounding error; round
        /// before display.
        /// </summary>
        public double TotalSalariesB1 { get; set; }
        public string BranchName2 { get; set; }
        public int EmpCountB2 { get; set; }
        public double TotalSalariesB2 { get; set; }
        public string BranchName3 { get; set; }
        public int EmpCountB3 { get; set; }
        public double TotalSalariesB3 { get; set; }
        public string BranchName4 { get; set; }
        public int EmpCountB4 { get; set; }
        public double TotalSalariesB4 { get; set; }
        public string BranchName5 { get; set; }
        public int EmpCountB5 { get; set; }
        public double TotalSalariesB5 { get; set; }
    }
}

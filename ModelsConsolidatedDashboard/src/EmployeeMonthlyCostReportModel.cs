/*
 * A pivoted row: one central department per row, with a fixed block of name, employee count, total
 * salaries, company share and total cost for each of five branch slots, matched by the 1 to 5
 * suffix. A report with fewer branches leaves the later slots with null names and zero numbers,
 * and a sixth branch has no place in the row.
 */
namespace Models.ConsolidatedDashboard
{
    /// <summary>
    /// A central department with the employees and monthly cost of up to five branches in a payroll month: total salaries, the company's social insurance share and their sum.
    /// </summary>
    public class EmployeeMonthlyCostReportModel
    {
        /// <summary>
        /// DateValue is text, not a DateTime, so its format is whatever the filler writes, and it
        /// cannot be compared or sorted as a date.
        /// </summary>
        public string DateValue { get; set; }
        public string DepartmentCode { get; set; }
        public string DepartmentName { get; set; }
        public string BranchName1 { get; set; }
        public int EmpCountB1 { get; set; }
        public double TotalSalariesB1 { get; set; }
        public double CompanyShareB1 { get; set; }
        /// <summary>
        /// TotalCostB1 is stored, not computed. With TotalSalariesB1 at 20000 and CompanyShareB1 at
        /// 2500 it should read 25000, but changing either part later leaves it as it was.
        /// </summary>
        public double TotalCostB1 { get; set; }
        public string BranchName2 { get; set; }
        public int EmpCountB2 { get; set; }
        public double TotalSalariesB2 { get; set; }
        public double CompanyShareB2 { get; set; }
        public double TotalCostB2 { get; set; }
        public string BranchName3 { get; set; }
        public int EmpCountB3 { get; set; }
        public double TotalSalariesB3 { get; set; }
        public double CompanyShareB3 { get; set; }
        public double TotalCostB3 { get; set; }
        public string BranchName4 { get; set; }
        public int EmpCountB4 { get; set; }
        public double TotalSalariesB4 { get; set; }
        public double CompanyShareB4 { get; set; }
        public double TotalCostB4 { get; set; }
        public string BranchName5 { get; set; }
        public int EmpCountB5 { get; set; }
        public double TotalSalariesB5 { get; set; }
        public double CompanyShareB5 { get; set; }
        public double TotalCostB5 { get; set; }
    }
}

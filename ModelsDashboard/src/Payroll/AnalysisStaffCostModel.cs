namespace Models.Dashboard.Payroll
{
    /// <summary>
    /// The staff cost of one employee of a section in one payroll month of a year (table ResultNet{year}).
    /// </summary>
    public class AnalysisStaffCostModel
    {
        public int EmployeeCode { get; set; }
        public string Name { get; set; }
        public string Arabic_Name { get; set; }
        public int Period { get; set; }
        public double TotalSalary { get; set; }
        public double Net { get; set; }
    }
}

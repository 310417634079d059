namespace Models.Dashboard.Payroll
{
    /// <summary>
    /// An employee's salary cost in the cost distribution details; LocalNetStr is the shown amount, masked for employees the user may not see.
    /// </summary>
    public class EmployeesCostDistributionModel
    {
        public int EmployeeCode { get; set; }
        public string Name { get; set; }
        public string Arabic_Name { get; set; }
        public string LocalNetStr { get; set; }
        public double LocalNet { get; set; }
    }
}

namespace Models.ConsolidatedDashboard.Payroll
{
    /// <summary>
    /// Service charge percentages of a branch for a payroll month (table Offset12 of the branch).
    /// </summary>
    public class ServiceChargeRatesModel
    {
        public string BranchName { get; set; }
        public int PYear { get; set; }
        public int Period { get; set; }
        public double PerForG { get; set; }
        public double PerForNG { get; set; }
    }
}

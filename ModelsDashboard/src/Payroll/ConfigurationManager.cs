namespace Models.Dashboard.Payroll
{
    /// <summary>
    /// Ids of the payroll dashboard pages.
    /// </summary>
    public static class ConfigurationManager
    {
        /// <summary>
        /// Form (privilege) ids of the payroll dashboard pages (from 9601).
        /// </summary>
        public enum Forms
        {
            AnalysisStaffCost = 9601,
            EmployeesCostDistribution = 9602,
            MonthlyLoans = 9603,
            NewHiringEmployee = 9604
        }
    }
}

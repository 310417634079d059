namespace BLL.Dashboard.GoogleDashboard
{
    /// <summary>
    /// Keys of the branch settings (ConfigParameter) the general dashboard reads.
    /// </summary>
    public static class ConfigCode
    {
        /// <summary>
        /// The day of the month a payroll period starts on.
        /// </summary>
        public const string WFStartPeriodTransaction = "WFStartPeriodTransaction";
    }
}

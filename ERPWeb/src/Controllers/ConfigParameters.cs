namespace ERPWeb.Controllers
{
    /// <summary>
    /// Keys of the branch's ConfigParameter settings that controllers read.
    /// </summary>
    public static class ConfigParameters
    {
        /// <summary>
        /// How many jobs (published or not) an applicant may apply for.
        /// </summary>
        public const string ResMaximumNumberOfJobsAllowedToApplyFor = "ResMaximumNumberOfJobsAllowedToApplyFor";

        /// <summary>
        /// "true" when administrative communication transactions may be exported.
        /// </summary>
        public const string AcCanExportTransaction = "AcCanExportTransaction";
    }
}

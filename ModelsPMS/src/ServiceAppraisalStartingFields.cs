namespace Models.PMS
{
    /// <summary>
    /// The values the "KPI period is about to start" mail template can show: the evaluation, its year,
    /// the period and the KPI entry window (yyyy-MM-dd).
    /// </summary>
    public class ServiceAppraisalStartingFields
    {
        public string EvaluationName { get; set; }
        public string EvaluationNameAR { get; set; }
        public string PYear { get; set; }
        public string PeriodName { get; set; }
        public string PeriodNameAR { get; set; }
        public string KPIFromDate { get; set; }
        public string KPIToDate { get; set; }
    }
}

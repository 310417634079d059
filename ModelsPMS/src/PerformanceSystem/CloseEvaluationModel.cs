namespace Models.PMS.PerformanceSystem
{
    /// <summary>
    /// A sub-evaluation of a period of an appraisal setting, to be closed.
    /// </summary>
    public class CloseEvaluationModel
    {
        public int AppraisalSettingCode { get; set; }
        public int AppraisalSettingPeriodCode { get; set; }
        public int SubEvaluationCode { get; set; }
    }
}

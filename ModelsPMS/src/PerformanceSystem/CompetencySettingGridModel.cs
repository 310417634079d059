namespace Models.PMS.PerformanceSystem
{
    /// <summary>
    /// One sub-evaluation of an appraisal setting whose competencies are set (GetCompetencySettingSearch(appraisalSettingCode));
    /// its row opens CompetencyEvaluationSetting for the AppraisalSettingDetailCode.
    /// </summary>
    public class CompetencySettingGridModel
    {
        public int AppraisalSettingCode { get; set; }
        public int AppraisalSettingDetailCode { get; set; }
        public string SubEvaluationName { get; set; }
    }
}

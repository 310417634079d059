namespace Models.PMS.PerformanceSystem
{
    /// <summary>
    /// An evaluation type with its degree that managers evaluate with, for an appraisal setting detail.
    /// </summary>
    public class CompetencyTypeSettingManagerDetailModel
    {
        public int? CompetencyTypeSettingDetailCode { get; set; }
        public int AppraisalSettingDetailCode { get; set; }
        public int? EvaluationTypeCode { get; set; }
        public int? DegreeCode { get; set; }
    }
}

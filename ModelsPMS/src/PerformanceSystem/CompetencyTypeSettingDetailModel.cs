namespace Models.PMS.PerformanceSystem
{
    /// <summary>
    /// An evaluation type with its degree (the screen's EvaluationTypes and Degrees) under a competency type setting.
    /// </summary>
    public class CompetencyTypeSettingDetailModel
    {
        public int? CompetencyTypeSettingDetailCode { get; set; }
        public int CompetencyTypeSettingCode { get; set; }
        public int? EvaluationTypeCode { get; set; }
        public int? DegreeCode { get; set; }
    }
}

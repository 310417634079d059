namespace Models.PMS.PerformanceSystem
{
    /// <summary>
    /// A manager user (the screen's Users) who evaluates a competency type setting detail.
    /// </summary>
    public class CompetencyManagerEvaluationAddModel
    {
        public int? CompetencyManagerUserCode { get; set; }
        public int CompetencyTypeSettingDetailCode { get; set; }
        public int? SecurityUserCode { get; set; }
    }
}

namespace Models.PMS.PerformanceSystem
{
    /// <summary>
    /// A competency setting of an appraisal setting detail, of a competency type (the screen's CompetencyTypeWithRule list).
    /// </summary>
    public class CompetencySettingModel
    {
        public int? CompetencySettingCode { get; set; }
        public int AppraisalSettingDetailCode { get; set; }
        public int? CompetencyTypeCode { get; set; }
    }
}

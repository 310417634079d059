namespace Models.PMS.PerformanceSystem
{
    /// <summary>
    /// A competency (the screen's CompetencyList) under a competency setting.
    /// </summary>
    public class CompetencyTypeSettingModel
    {
        public int? CompetencyTypeSettingCode { get; set; }
        public int CompetencySettingCode { get; set; }
        public int? CompetencyCode { get; set; }
    }
}

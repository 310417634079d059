namespace Models.PMS.PerformanceSystem
{
    /// <summary>
    /// An attendance rule type (the screen's AttendanceRulesTypes) of a competency setting.
    /// </summary>
    public class CompetencySettingAttendanceModel
    {
        public int? CompetencySettingAttendanceCode { get; set; }
        public int CompetencySettingCode { get; set; }
        public int? AttendanceRulesTypeCode { get; set; }
    }
}

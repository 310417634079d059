/*
 * Has the same fields as CompetencySettingAttendanceModel plus a CanEdit flag, which defaults to
 * false.
 */
namespace Models.PMS.PerformanceSystem
{
    public class CompetencySettingAttendanceByIdModel
    {
        public int? CompetencySettingAttendanceCode { get; set; }
        public int CompetencySettingCode { get; set; }
        public int? AttendanceRulesTypeCode { get; set; }
        public bool CanEdit { get; set; }
    }
}

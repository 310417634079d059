/*
 * Nullable CompetencyTypeSettingCode and CompetencyCode, an int CompetencySettingCode, and a
 * CanEdit flag that defaults to false.
 */
namespace Models.PMS.PerformanceSystem
{
    public class CompetencyTypeSettingByIdModel
    {
        public int? CompetencyTypeSettingCode { get; set; }
        public int CompetencySettingCode { get; set; }
        public int? CompetencyCode { get; set; }
        public bool CanEdit { get; set; }
    }
}

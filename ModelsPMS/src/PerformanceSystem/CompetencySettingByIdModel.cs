/*
 * Has the same three fields as CompetencySettingModel and adds a CanEdit flag, false unless set.
 */
namespace Models.PMS.PerformanceSystem
{
    public class CompetencySettingByIdModel
    {
        public int? CompetencySettingCode { get; set; }
        public int AppraisalSettingDetailCode { get; set; }
        public int? CompetencyTypeCode { get; set; }
        public bool CanEdit { get; set; }
    }
}

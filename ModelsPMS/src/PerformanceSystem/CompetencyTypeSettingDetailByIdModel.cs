/*
 * Has the same fields as CompetencyTypeSettingDetailModel plus a CanEdit flag. EvaluationTypeCode
 * and DegreeCode are nullable, while CompetencyTypeSettingCode is not.
 */
namespace Models.PMS.PerformanceSystem
{
    public class CompetencyTypeSettingDetailByIdModel
    {
        public int? CompetencyTypeSettingDetailCode { get; set; }
        public int CompetencyTypeSettingCode { get; set; }
        public int? EvaluationTypeCode { get; set; }
        public int? DegreeCode { get; set; }
        public bool CanEdit { get; set; }
    }
}

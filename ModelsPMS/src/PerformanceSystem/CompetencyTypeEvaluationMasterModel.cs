/*
 * Carries the CompetencyApprovalSignatureIndexModel fields plus CompetencyApprovalCode and
 * CompetencySettingCode; every code is a non-nullable int.
 */
namespace Models.PMS.PerformanceSystem
{
    public class CompetencyTypeEvaluationMasterModel
    {
        public int CompetencyApprovalSignCode { get; set; }
        public int CompetencyApprovalCode { get; set; }
        public int CompetencySettingCode { get; set; }
        public string UserImage { get; set; }
        public int EmployeeCode { get; set; }
    }
}

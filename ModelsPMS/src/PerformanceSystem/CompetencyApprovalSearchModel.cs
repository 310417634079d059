/*
 * A search filter that holds a Pending flag, which defaults to false, and an optional appraisal
 * setting code.
 */
namespace Models.PMS.PerformanceSystem
{
    public class CompetencyApprovalSearchModel
    {
        public bool Pending { get; set; }
        public int? SerchAppraisalSettingCode { get; set; }
    }
}

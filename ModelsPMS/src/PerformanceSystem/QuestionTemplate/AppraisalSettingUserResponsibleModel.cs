/*
 * Holds a non-nullable appraisal setting code and a UsedInGoal flag, which default to zero and
 * false.
 */
namespace Models.PMS.PerformanceSystem.QuestionTemplate
{
    public class AppraisalSettingUserResponsibleModel
    {
        public int AppraisalSettingCode { get; set; }
        public bool UsedInGoal { get; set; }
    }
}

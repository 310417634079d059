/*
 * Carries a non-nullable appraisal setting detail code, which is zero unless it is set.
 */
namespace Models.PMS.PerformanceSystem.QuestionTemplate
{
    public class AppraisalSettingDetailQuestionModel
    {
        public int AppraisalSettingDetailCode { get; set; }
    }
}

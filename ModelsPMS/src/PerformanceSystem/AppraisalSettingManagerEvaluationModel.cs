/*
 * Pairs an integer AppraisalSettingDetailCode with a SubEvaluationName string.
 */
namespace Models.PMS.PerformanceSystem
{
    public class AppraisalSettingManagerEvaluationModel
    {
        public int AppraisalSettingDetailCode { get; set; }
        public string SubEvaluationName { get; set; }
    }
}

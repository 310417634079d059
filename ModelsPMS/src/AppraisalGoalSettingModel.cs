/*
 * Carries a nullable AppraisalGoalSettingCode alongside a required integer AppraisalSettingCode.
 */
namespace Models.PMS
{
    public class AppraisalGoalSettingModel
    {
        public int? AppraisalGoalSettingCode { get; set; }
        public int AppraisalSettingCode { get; set; }
    }
}

/*
 * Carries a single integer, AppraisalGoalSettingDetailCode, which is zero when unset.
 */
namespace Models.PMS
{
    public class AppraisalGoalSettingResponsibleModel
    {
        public int AppraisalGoalSettingDetailCode { get; set; }
    }
}

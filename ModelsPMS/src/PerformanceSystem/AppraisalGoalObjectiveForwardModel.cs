/*
 * Carries a department code, a goal-setting detail code, a nullable objective code, the CanEdit
 * and IsDelegatorDetails flags, and the integer ForwardToUserId.
 */
namespace Models.PMS.PerformanceSystem
{
    public class AppraisalGoalObjectiveForwardModel
    {
        public string DepartmentCode { get; set; }
        public int AppraisalGoalSettingDetailCode { get; set; }
        public int? AppraisalGoalObjectiveCode { get; set; }
        public bool CanEdit { get; set; }
        public bool IsDelegatorDetails { get; set; }
        public int ForwardToUserId { get; set; }
    }
}

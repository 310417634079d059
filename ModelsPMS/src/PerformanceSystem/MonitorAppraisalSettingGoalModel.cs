/*
 * Holds two independent flags, ApproveStatus and AllApproved, and both start as false.
 */
namespace Models.PMS.PerformanceSystem
{
    public class MonitorAppraisalSettingGoalModel
    {
        public bool ApproveStatus { get; set; }
        public bool AllApproved { get; set; }
    }
}

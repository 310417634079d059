/*
 * Carries one WeightForGoal value as a single-precision float, which is zero when unset.
 */
namespace Models.PMS.PerformanceSystem
{
    public class ApproveAppraisalObjectiveSaveWeightModel
    {
        public float WeightForGoal { get; set; }
    }
}

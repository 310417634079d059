namespace Models.PMS.PerformanceSystem
{
    public class ApproveAppraisalObjectiveSaveWeightModel
    {
        public int WeightForGoal { get; set; }
    }
}

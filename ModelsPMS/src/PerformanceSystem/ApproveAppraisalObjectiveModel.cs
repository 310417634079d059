namespace Models.PMS.PerformanceSystem
{
    /// <summary>
    /// A department's appraisal goal objective waiting for approval; read by its code, its objective lines with
    /// their approval and weight.
    /// </summary>
    public class ApproveAppraisalObjectiveModel
    {
        public int? AppraisalGoalObjectiveCode { get; set; }
        public int AppraisalGoalSettingDetailCode { get; set; }
        public string DepartmentCode { get; set; }
        public int? AppraisalGoalObjectiveDetailCode { get; set; }
        public byte Approved { get; set; }
        public float WeightForGoal { get; set; }
    }
}

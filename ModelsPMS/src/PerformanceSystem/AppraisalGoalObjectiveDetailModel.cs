namespace Models.PMS.PerformanceSystem
{
    /// <summary>
    /// One objective line of an appraisal goal objective.
    /// </summary>
    public class AppraisalGoalObjectiveDetailModel
    {
        public bool IsSent { get; set; }
    }
}

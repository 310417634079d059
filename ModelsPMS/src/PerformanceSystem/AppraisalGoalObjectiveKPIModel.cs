namespace Models.PMS.PerformanceSystem
{
    /// <summary>
    /// A KPI element (with its measure tool) of an appraisal goal objective line.
    /// </summary>
    public class AppraisalGoalObjectiveKPIModel
    {
        public int? AppraisalGoalObjectiveKPICode { get; set; }
        public int AppraisalGoalObjectiveDetailCode { get; set; }
        public int ObjectiveCode { get; set; }
        public int? KPIElementCode { get; set; }
        public int? MeasureToolCode { get; set; }
        public int? TargetValue { get; set; }
    }
}

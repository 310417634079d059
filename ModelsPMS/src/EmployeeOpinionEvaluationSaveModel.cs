namespace Models.PMS
{
    /// <summary>
    /// The employee's opinion on a competency element of a competency approval.
    /// </summary>
    public class EmployeeOpinionEvaluationSaveModel
    {
        public int CompetencyApprovalCode { get; set; }
        public int CompetencyElementCode { get; set; }
        public string EmployeeOpinion { get; set; }
    }
}

namespace Models.PMS
{
    /// <summary>
    /// A competency element of a competency approval as one evaluator evaluated it, for the employee's opinion.
    /// </summary>
    public class EmpOpinionCompetencyEvaluationDetailModel
    {
        public int CompetencyApprovalCode { get; set; }
        public int Evaluator { get; set; }
        public int CompetencyElementCode { get; set; }
    }
}

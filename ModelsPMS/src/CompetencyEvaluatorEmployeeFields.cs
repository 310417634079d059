namespace Models.PMS
{
    /// <summary>
    /// The values a competency evaluator employee mail template can show.
    /// </summary>
    public class CompetencyEvaluatorEmployeeFields
    {
    }
}

namespace ERPWeb.Areas.Appraisal.Controllers
{
    /// <summary>
    /// The appraisal notifications whose mails are sent when elements are finally set for an
    /// employee and when he gives his opinion.
    /// </summary>
    public enum NotificationTypes
    {
        FinalEvaluationElementsEmployee = 1,
        FinalEvaluationElementsEmployeeForEvaluation = 2,
        OpinionWasExpressedInTheEvaluation = 3
    }
}

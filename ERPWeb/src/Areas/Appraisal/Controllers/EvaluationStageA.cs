namespace ERPWeb.Areas.Appraisal.Controllers
{
    /// <summary>
    /// Stages of Appraisal.NotifEvaluationStage for the final approval: 4 the elements finally
    /// approved and sent to the employee, 7 the evaluation finally approved.
    /// </summary>
    public enum EvaluationStageA
    {
        FinalEvaluationToEmployee = 4,
        UserSendFinalEvaluation = 7
    }
}

namespace BLL.Appraisal
{
    /// <summary>
    /// Stage of Appraisal.NotifEvaluationStage reached when the manager has evaluated: the
    /// evaluation is sent to the employee (5).
    /// </summary>
    public enum EvaluationElementStageEnum
    {
        Manager = 5
    }
}

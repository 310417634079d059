namespace BLL.Appraisal
{
    /// <summary>
    /// EvaluationPeriod.Status of a finished period (as DALTATO.Common.Enums.EvaluationPeriodStatus).
    /// </summary>
    public enum EvaluationPeriodStatuses
    {
        Finished = 3
    }
}

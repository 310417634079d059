namespace DALTATO.Common.Enums
{
    /// <summary>
    /// Stored in EvaluationPeriod.Status: a new period is 0, a finished one 3.
    /// </summary>
    public enum EvaluationPeriodStatus : byte
    {
        NotStarted = 0,
        Finished = 3
    }
}

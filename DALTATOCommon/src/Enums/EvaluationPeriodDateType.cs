namespace DALTATO.Common.Enums
{
    /// <summary>
    /// Which employee date a repeated evaluation window counts from (EvaluationRepeatDates.DateType).
    /// </summary>
    public enum EvaluationPeriodDateType
    {
        Hiring = 1,
        Contract = 2,
        Probation = 3
    }
}

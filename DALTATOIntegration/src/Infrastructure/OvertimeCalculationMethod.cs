namespace DALTATO.Integration.Infrastructure
{
    /// <summary>
    /// Values of the WFMethodOFCalculateOvertime setting.
    /// </summary>
    public enum OvertimeCalculationMethod
    {
        HighestHourCount = 1
    }
}

namespace BLL.AdminComm
{
    /// <summary>
    /// From when the reply period of a correspondence is counted (the AC setting
    /// ACCalculationOfReminderDuration).
    /// </summary>
    public enum ReminderDurationCalculations
    {
        FromTransactionExportDate = 1,
        FromLastReplyDate = 2
    }
}

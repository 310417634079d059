namespace BLL.AdminComm
{
    /// <summary>
    /// When the reply reminder of a correspondence goes out, relative to the end of its reply period
    /// (the AC setting ACTransactionReminderTimer; the look-up the settings screen offers).
    /// </summary>
    public enum TransactionReminderTimers
    {
        BeforeTransactionExpiry = 1,
        AfterTransactionExpiry = 2,
        AtTransactionExpiry = 3
    }
}

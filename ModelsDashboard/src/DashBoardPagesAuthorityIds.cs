namespace Models.Dashboard
{
    /// <summary>
    /// Privilege ids of the correspondence dashboard's statistics pages. The pending statistics page
    /// checks 7026 itself; the others take their own range (from 7101).
    /// </summary>
    public enum DashBoardPagesAuthorityIds
    {
        TransactionStatistics = 7101,
        TransactionsAuthoritiesAllStatistics = 7102,
        TransactionsAuthoritiesPerMonthStatistics = 7103,
        TransactionsAuthoritiesPercentage = 7104,
        TransactionsAuthoritiesStatistics = 7105,
        TransactionsPendingStatistics = 7026
    }
}

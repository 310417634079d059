namespace DAL.WorkFlow
{
    /// <summary>
    /// Where a vacation balance is read from: the vacation due table or the vacation balances table.
    /// </summary>
    public enum BalanceSource
    {
        VacationDue = 1,
        VacationsBalances = 2
    }
}

namespace Models.WorkFlow
{
    /// <summary>
    /// Where vacation balances are calculated from (config WFVacationBalanceSource): the vacation dues or the vacation balances table.
    /// </summary>
    public enum VacationBalanceSource
    {
        Vacationdues = 77,
        VacationBalance = 78
    }
}

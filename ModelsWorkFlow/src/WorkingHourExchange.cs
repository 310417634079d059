namespace Models.WorkFlow
{
    /// <summary>
    /// How the worked hours of a compensation allowance type count (WorkingHourExchangeCode), as CommonHelper.GetWorkingHourExchange lists them.
    /// </summary>
    public enum WorkingHourExchange
    {
        FullDay = 1,
        FixedAllowance = 2,
        AsRequested = 3
    }
}

namespace DAL.WorkFlow
{
    /// <summary>
    /// The month a vacation balance is read at: the current month, the month that ends the year or the month that ends the contract.
    /// </summary>
    public enum MonthType
    {
        SystemMonth = 1,
        MonthOfEndYear = 2,
        MonthOfEndContract = 3
    }
}

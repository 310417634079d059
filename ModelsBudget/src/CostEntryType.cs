namespace Models.Budget
{
    /// <summary>
    /// How an actual cost is entered: by day (1, with its date) or by month (2, with its year and month).
    /// </summary>
    public enum CostEntryType
    {
        ByDay = 1,
        ByMonth = 2
    }
}

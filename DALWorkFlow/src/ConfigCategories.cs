namespace DAL.WorkFlow
{
    /// <summary>
    /// Categories of the ConfigParameters rows.
    /// </summary>
    public enum ConfigCategories
    {
        VacationsBalance = 5,
        VacationsBalanceConfig = 6
    }
}

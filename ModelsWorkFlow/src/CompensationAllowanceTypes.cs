namespace Models.WorkFlow
{
    /// <summary>
    /// The AllowanceType of a compensation request, as CommonHelper.GetAllowanceType lists them (money, balance, money and balance).
    /// </summary>
    public enum CompensationAllowanceTypes
    {
        Allowance = 0,
        CompensatoryDayOff = 1,
        MonetaryAmount = 2
    }
}

namespace DAL.WorkFlow
{
    /// <summary>
    /// The balance period settings of the other vacation types.
    /// </summary>
    public enum OtherVacationBalanceCalcPeriod
    {
        AccordingToClosingMonth = 6
    }
}

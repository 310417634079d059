namespace Models.WorkFlow
{
    /// <summary>
    /// How an overtime is compensated (OvertimeEffectCode), as CommonHelper.GetOverTimeAllowanceType lists it.
    /// </summary>
    public enum OvertimeEffect
    {
        Money = 0,
        Balance = 1
    }
}

namespace DAL.WorkFlow
{
    /// <summary>
    /// How an overtime is paid (OvertimeEffectCode).
    /// </summary>
    public enum OverTimeEffect
    {
        Amount = 1
    }
}

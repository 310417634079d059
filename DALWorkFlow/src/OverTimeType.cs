namespace DAL.WorkFlow
{
    /// <summary>
    /// Overtime type ids: morning, evening, or both.
    /// </summary>
    public enum OverTimeType
    {
        Morning = 1,
        Evening = 2,
        Both = 3
    }
}

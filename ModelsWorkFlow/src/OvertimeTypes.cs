namespace Models.WorkFlow
{
    /// <summary>
    /// The overtime type codes of a working day, a day off and a holiday.
    /// </summary>
    public enum OvertimeTypes
    {
        Working = 1, // value not given by the first commit
        DayOfService = 2,
        Holiday = 3 // value not given by the first commit
    }
}

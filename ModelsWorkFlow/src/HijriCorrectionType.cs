namespace Models.WorkFlow
{
    /// <summary>
    /// The correction, in days, given to the Hijri date conversion. ShiftMonthAndDay keeps the day the
    /// calendar computes, its month and day taken as they are.
    /// </summary>
    public enum HijriCorrectionType
    {
        ShiftMonthAndDay = 0
    }
}

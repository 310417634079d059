namespace Models.Common
{
    /// <summary>
    /// The calendar a date is converted for; its value is the day shift the Hijri conversion applies.
    /// </summary>
    public enum DateCalendarTypes
    {
        Picker = 0 // value not given by the first commit
    }
}

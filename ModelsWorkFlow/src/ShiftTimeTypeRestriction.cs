namespace Models.WorkFlow
{
    /// <summary>
    /// The ShiftTimeTypeCode of a shift type: fixed start and end times, or flexible (a number of working hours).
    /// </summary>
    public enum ShiftTimeTypeRestriction
    {
        Fixed_time = 1, // value not given by the first commit
        Flexable_time = 2 // value not given by the first commit
    }
}

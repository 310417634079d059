namespace DALTATO.Dapper.Constant
{
    /// <summary>
    /// The calendar a date is written in.
    /// </summary>
    public enum DateType
    {
        Gregorian = 0,
        Hijri = 1
    }
}

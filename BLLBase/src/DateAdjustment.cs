namespace BLL.Base
{
    /// <summary>
    /// The days added to a date before it is converted to the Hijri calendar.
    /// </summary>
    public enum DateAdjustment
    {
        None = 0
    }
}

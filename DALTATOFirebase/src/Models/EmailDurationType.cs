namespace DALTATO.Firebase.Models
{
    /// <summary>
    /// The values of the duration-unit list.
    /// </summary>
    public enum EmailDurationType
    {
        Minute = 1,
        Hour = 2,
        DayWithoutHour = 3
    }
}

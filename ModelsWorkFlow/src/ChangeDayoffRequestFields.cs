namespace Models.WorkFlow
{
    /// <summary>
    /// The values a change day-off request mail template can show.
    /// </summary>
    public class ChangeDayoffRequestFields
    {
    }
}

namespace Models.WorkFlow
{
    /// <summary>
    /// The values a time sheet request mail template can show.
    /// </summary>
    public class TimeSheetRequestFields
    {
    }
}

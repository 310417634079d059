namespace Models.WorkFlow
{
    /// <summary>
    /// The values a vacation request mail template can show.
    /// </summary>
    public class VacationRequestFields
    {
    }
}

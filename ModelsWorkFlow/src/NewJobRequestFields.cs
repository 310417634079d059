namespace Models.WorkFlow
{
    /// <summary>
    /// The values a new job request mail template can show.
    /// </summary>
    public class NewJobRequestFields
    {
    }
}

namespace Models.WorkFlow
{
    /// <summary>
    /// The values a scholarship request mail template can show.
    /// </summary>
    public class ScholarshipRequestFields
    {
    }
}

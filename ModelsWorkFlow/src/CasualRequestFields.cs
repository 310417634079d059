namespace Models.WorkFlow
{
    /// <summary>
    /// The values a casual request mail template can show.
    /// </summary>
    public class CasualRequestFields
    {
    }
}

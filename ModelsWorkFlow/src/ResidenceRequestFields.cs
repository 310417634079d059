namespace Models.WorkFlow
{
    /// <summary>
    /// The values a residence request mail template can show.
    /// </summary>
    public class ResidenceRequestFields
    {
    }
}

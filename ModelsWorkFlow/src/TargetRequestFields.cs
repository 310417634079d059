namespace Models.WorkFlow
{
    /// <summary>
    /// The values a target request mail template can show.
    /// </summary>
    public class TargetRequestFields
    {
    }
}

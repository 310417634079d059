namespace Models.WorkFlow
{
    /// <summary>
    /// The values a back to work request mail template can show.
    /// </summary>
    public class BackToWorkRequestFields
    {
    }
}

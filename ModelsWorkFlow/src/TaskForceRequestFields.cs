namespace Models.WorkFlow
{
    /// <summary>
    /// The values a task force request mail template can show.
    /// </summary>
    public class TaskForceRequestFields
    {
    }
}

namespace Models.WorkFlow
{
    /// <summary>
    /// The values an assignment request mail template can show.
    /// </summary>
    public class AssignmentRequestFields
    {
    }
}

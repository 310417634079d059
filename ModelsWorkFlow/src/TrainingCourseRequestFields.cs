namespace Models.WorkFlow
{
    /// <summary>
    /// The values a training course request mail template can show.
    /// </summary>
    public class TrainingCourseRequestFields
    {
    }
}

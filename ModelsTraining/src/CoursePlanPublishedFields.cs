namespace Models.Training
{
    /// <summary>
    /// The values a course plan published mail template can show.
    /// </summary>
    public class CoursePlanPublishedFields
    {
    }
}

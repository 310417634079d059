namespace Models.Training
{
    /// <summary>
    /// The values a course plan registration cancel mail template can show.
    /// </summary>
    public class CoursePlanRegistrationCancelFields
    {
    }
}

namespace Models.Training
{
    /// <summary>
    /// The values a course plan registration mail template can show.
    /// </summary>
    public class CoursePlanRegistrationFields
    {
    }
}

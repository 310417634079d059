namespace Models.Training
{
    /// <summary>
    /// The values a course plan registration status change mail template can show.
    /// </summary>
    public class CoursePlanRegistrationStatusChangeFields
    {
    }
}

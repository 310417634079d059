namespace Models.Recruitment
{
    /// <summary>
    /// The values an interview schedule mail template can show.
    /// </summary>
    public class InterviewScheduleFields
    {
    }
}

namespace Models.Recruitment
{
    /// <summary>
    /// The values an interview stage mail template can show.
    /// </summary>
    public class InterviewStageFields
    {
    }
}

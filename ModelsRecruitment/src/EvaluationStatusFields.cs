namespace Models.Recruitment
{
    /// <summary>
    /// The values an evaluation status mail template can show.
    /// </summary>
    public class EvaluationStatusFields
    {
    }
}

namespace Models.PMS
{
    /// <summary>
    /// The values an appraisal goal objective mail template can show.
    /// </summary>
    public class AppraisalGoalObjectiveFields
    {
    }
}

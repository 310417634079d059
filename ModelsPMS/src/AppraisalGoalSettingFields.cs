namespace Models.PMS
{
    /// <summary>
    /// The values an appraisal goal setting mail template can show.
    /// </summary>
    public class AppraisalGoalSettingFields
    {
    }
}

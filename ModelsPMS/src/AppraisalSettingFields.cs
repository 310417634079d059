namespace Models.PMS
{
    /// <summary>
    /// The values an appraisal setting mail template can show.
    /// </summary>
    public class AppraisalSettingFields
    {
    }
}

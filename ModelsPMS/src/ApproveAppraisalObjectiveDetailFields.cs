namespace Models.PMS
{
    /// <summary>
    /// The values an approve appraisal objective detail mail template can show.
    /// </summary>
    public class ApproveAppraisalObjectiveDetailFields
    {
    }
}

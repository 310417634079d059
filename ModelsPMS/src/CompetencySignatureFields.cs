namespace Models.PMS
{
    /// <summary>
    /// The values a competency signature mail template can show.
    /// </summary>
    public class CompetencySignatureFields
    {
    }
}

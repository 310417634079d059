namespace Models.WorkFlow
{
    /// <summary>
    /// The values a hire candidate request mail template can show.
    /// </summary>
    public class HireCandidateRequestFields
    {
    }
}

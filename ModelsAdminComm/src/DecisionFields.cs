namespace Models.AdminComm
{
    /// <summary>
    /// The values a decision mail template can show.
    /// </summary>
    public class DecisionFields
    {
    }
}

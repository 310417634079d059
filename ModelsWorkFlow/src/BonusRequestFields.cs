namespace Models.WorkFlow
{
    /// <summary>
    /// The values a bonus request mail template can show.
    /// </summary>
    public class BonusRequestFields
    {
    }
}

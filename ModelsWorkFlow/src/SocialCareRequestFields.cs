namespace Models.WorkFlow
{
    /// <summary>
    /// The values a social care request mail template can show.
    /// </summary>
    public class SocialCareRequestFields
    {
    }
}

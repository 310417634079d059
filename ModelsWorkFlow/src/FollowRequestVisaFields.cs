namespace Models.WorkFlow
{
    /// <summary>
    /// The values a follow request visa mail template can show.
    /// </summary>
    public class FollowRequestVisaFields
    {
    }
}

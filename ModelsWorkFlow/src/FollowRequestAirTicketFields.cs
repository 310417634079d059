namespace Models.WorkFlow
{
    /// <summary>
    /// The values a follow request air ticket mail template can show.
    /// </summary>
    public class FollowRequestAirTicketFields
    {
    }
}

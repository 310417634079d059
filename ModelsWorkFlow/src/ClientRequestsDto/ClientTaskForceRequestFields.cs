namespace Models.WorkFlow.ClientRequestsDto
{
    /// <summary>
    /// The values a client task force request mail template can show.
    /// </summary>
    public class ClientTaskForceRequestFields
    {
    }
}

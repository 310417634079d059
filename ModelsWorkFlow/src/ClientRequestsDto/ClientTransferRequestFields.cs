namespace Models.WorkFlow.ClientRequestsDto
{
    /// <summary>
    /// The values a client transfer request mail template can show.
    /// </summary>
    public class ClientTransferRequestFields
    {
    }
}

namespace Models.WorkFlow.ClientRequestsDto
{
    /// <summary>
    /// The transfer part of a client request.
    /// </summary>
    public class ClientTransferRequestModel
    {
        public int? MasterRequestCode { get; set; }
    }
}

namespace Models.WorkFlow.ClientRequestsDto
{
    /// <summary>
    /// The task force part of a client request.
    /// </summary>
    public class ClientTaskForceRequestModel
    {
        public int? MasterRequestCode { get; set; }
    }
}

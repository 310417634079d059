namespace Models.DALTATOWebClients
{
    /// <summary>
    /// One row of a client's API list: the API and its base address. IsActive is filled by a probe.
    /// </summary>
    public class ClientAPIWithURLModel
    {
        public int ApiId { get; set; }
        public string ApiUrl { get; set; }
        public bool IsActive { get; set; }
    }
}

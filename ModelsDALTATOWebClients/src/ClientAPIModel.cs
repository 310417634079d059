namespace Models.DALTATOWebClients
{
    /// <summary>
    /// An API package as the licence database describes it: the file to download and the port it is
    /// hosted on.
    /// </summary>
    public class ClientAPIModel
    {
        public int ApiId { get; set; }
        public string FileName { get; set; }
        public int PortNo { get; set; }
    }
}

using System.Web;

namespace Models.Common
{
    /// <summary>
    /// What an audit log written on a background thread needs from the request that started it: the
    /// request, the user and the branch's connections, taken while the session is at hand.
    /// </summary>
    public class LogDataThread
    {
        public HttpRequestBase HttpContext { get; set; }
        public int UserCode { get; set; }
        public string ConnectionString { get; set; }
        public string LoggingConnectionString { get; set; }
        public string AppConnectionString { get; set; }
        public int BranchId { get; set; }
    }
}

// Part of the IIS management stand-in: a site's failed-request tracing settings.
namespace Microsoft.Web.Administration
{
    public class SiteTraceFailedRequestsLogging
    {
        public bool Enabled { get; set; }

        public string Directory { get; set; }
    }
}

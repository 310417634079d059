// Part of the IIS management stand-in: a web site; starting or stopping it fails, as there is no IIS here.
using System;

namespace Microsoft.Web.Administration
{
    public class Site
    {
        public string Name { get; set; }

        public ApplicationDefaults ApplicationDefaults { get; } = new ApplicationDefaults();

        public SiteTraceFailedRequestsLogging TraceFailedRequestsLogging { get; } = new SiteTraceFailedRequestsLogging();

        public void Start()
        {
            throw new NotSupportedException(NoIis.Message);
        }

        public void Stop()
        {
            throw new NotSupportedException(NoIis.Message);
        }
    }
}

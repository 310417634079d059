// Stand-in for IIS's ServerManager (Microsoft.Web.Administration). There is no IIS on this host: it lists no
// sites and no application pools, and CommitChanges fails, so nothing claims to be set up when it is not.
using System;

namespace Microsoft.Web.Administration
{
    public class ServerManager : IDisposable
    {
        public SiteCollection Sites { get; } = new SiteCollection();

        public ApplicationPoolCollection ApplicationPools { get; } = new ApplicationPoolCollection();

        public void CommitChanges()
        {
            throw new NotSupportedException(NoIis.Message);
        }

        public void Dispose()
        {
        }
    }

    internal static class NoIis
    {
        public const string Message = "IIS is not available on this host.";
    }
}

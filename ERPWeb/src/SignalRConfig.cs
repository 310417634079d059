using Microsoft.AspNet.SignalR;

namespace ERPWeb
{
    /// <summary>
    /// The SignalR set-up of the site: the resolver the hubs are served from, so that controllers can reach a hub's clients.
    /// </summary>
    public static class SignalRConfig
    {
        public static IDependencyResolver Resolver => GlobalHost.DependencyResolver;
    }
}

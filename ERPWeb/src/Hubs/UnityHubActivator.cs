using Microsoft.AspNet.SignalR.Hubs;
using Unity;

namespace ERPWeb.Hubs
{
    /// <summary>
    /// SignalR makes each hub through the site's Unity container, which gives ChatHub its services.
    /// </summary>
    public class UnityHubActivator : IHubActivator
    {
        private readonly IUnityContainer _container;

        public UnityHubActivator(IUnityContainer container)
        {
            _container = container;
        }

        public IHub Create(HubDescriptor descriptor)
        {
            return (IHub)_container.Resolve(descriptor.HubType);
        }
    }
}

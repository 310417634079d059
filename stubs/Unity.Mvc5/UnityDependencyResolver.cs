// Stand-in for Unity.Mvc5's UnityDependencyResolver (the package is not served): MVC asks it for
// controllers and services; it resolves what the container has registered or can build, and
// leaves the rest (MVC's own optional services) to MVC by answering null. Each request resolves
// through a child container of its own, so what is registered with HierarchicalLifetimeManager
// (the entity contexts) lives for one request (Mono's System.Web has no hook to dispose it with the request).
using System;
using System.Collections.Generic;
using System.Web;
using System.Web.Mvc;
using Unity;

namespace Unity.Mvc5
{
    public class UnityDependencyResolver : IDependencyResolver
    {
        private readonly IUnityContainer _container;

        public UnityDependencyResolver(IUnityContainer container)
        {
            _container = container;
        }

        private IUnityContainer Container
        {
            get
            {
                var context = HttpContext.Current;
                if (context == null)
                    return _container;
                if (!(context.Items[typeof(UnityDependencyResolver)] is IUnityContainer child))
                    context.Items[typeof(UnityDependencyResolver)] = child = _container.CreateChildContainer();
                return child;
            }
        }

        public object GetService(Type serviceType)
        {
            if (!_container.IsRegistered(serviceType) && (serviceType.IsInterface || serviceType.IsAbstract))
                return null;
            try
            {
                return Container.Resolve(serviceType);
            }
            catch (ResolutionFailedException)
            {
                return null;
            }
        }

        public IEnumerable<object> GetServices(Type serviceType)
        {
            return Container.ResolveAll(serviceType);
        }
    }
}

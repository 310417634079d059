// Stand-in for Unity.Mvc5's UnityDependencyResolver (the package is not served): MVC asks it for
// controllers and services; it resolves what the container has registered or can build, and
// leaves the rest (MVC's own optional services) to MVC by answering null.
using System;
using System.Collections.Generic;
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

        public object GetService(Type serviceType)
        {
            if (!_container.IsRegistered(serviceType) && (serviceType.IsInterface || serviceType.IsAbstract))
                return null;
            try
            {
                return _container.Resolve(serviceType);
            }
            catch (ResolutionFailedException)
            {
                return null;
            }
        }

        public IEnumerable<object> GetServices(Type serviceType)
        {
            return _container.ResolveAll(serviceType);
        }
    }
}

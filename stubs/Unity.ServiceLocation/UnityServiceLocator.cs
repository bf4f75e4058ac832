// Stands in for Unity.ServiceLocation's UnityServiceLocator: the CommonServiceLocator adapter over
// a Unity container.
using System;
using System.Collections.Generic;
using CommonServiceLocator;

namespace Unity.ServiceLocation
{
    /// <summary>
    /// Resolves the requests of <see cref="IServiceLocator"/> through the given Unity container.
    /// </summary>
    public class UnityServiceLocator : ServiceLocatorImplBase, IDisposable
    {
        private IUnityContainer _container;

        public UnityServiceLocator(IUnityContainer container)
        {
            _container = container ?? throw new ArgumentNullException(nameof(container));
        }

        protected override object DoGetInstance(Type serviceType, string key)
        {
            if (_container == null) throw new ObjectDisposedException(nameof(UnityServiceLocator));
            return _container.Resolve(serviceType, key);
        }

        protected override IEnumerable<object> DoGetAllInstances(Type serviceType)
        {
            if (_container == null) throw new ObjectDisposedException(nameof(UnityServiceLocator));
            return _container.ResolveAll(serviceType);
        }

        public void Dispose()
        {
            _container?.Dispose();
            _container = null;
        }
    }
}

// Stand-in for the maker's application framework (Quasalia.Framework): registers every
// [ExportType] class in the container and makes the container reachable for view models.
using Microsoft.Practices.Unity;
using Quasalia.Framework.Core.Observability;

namespace Quasalia.Framework.Core.Bootstrap
{
    public abstract class QuasaliaBootstrapper
    {
        private readonly IAttributedTypeDiscoveryService _attributedTypeDiscovery;

        protected QuasaliaBootstrapper(IUnityContainer container, IAttributedTypeDiscoveryService attributedTypeDiscovery)
        {
            Container = container;
            _attributedTypeDiscovery = attributedTypeDiscovery;
        }

        public IUnityContainer Container { get; private set; }

        public virtual void Initialize()
        {
            ViewModelBase.Container = Container;
            foreach (var type in _attributedTypeDiscovery.DiscoverAttributedTypes<ExportTypeAttribute>())
            {
                foreach (ExportTypeAttribute export in type.GetCustomAttributes(typeof(ExportTypeAttribute), false))
                {
                    LifetimeManager lifetime = export.CreateAs == CreateAs.Singleton
                        ? (LifetimeManager)new ContainerControlledLifetimeManager()
                        : new TransientLifetimeManager();
                    Container.RegisterType(export.ExportedType, type, lifetime);
                }
            }
        }
    }
}

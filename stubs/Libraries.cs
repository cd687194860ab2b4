// Stands in for the host widget framework: the library context handed to an initialiser, the
// activator base, and aliased registration on Microsoft's container.
using System;
using Ace.Logging;
using Ace.Widgets.Variants;
using Microsoft.Extensions.DependencyInjection;

namespace Ace.Libraries
{
    public interface ILibraryContext
    {
        CoreContext CoreContext { get; }
    }

    public class CoreContext
    {
        public IServiceCollection Container { get; } = new ServiceCollection();
    }

    /// <summary>
    /// The host's context for one library: its container already holds the host's own services.
    /// </summary>
    public class LibraryContext : ILibraryContext
    {
        public LibraryContext()
        {
            CoreContext.Container.AddSingleton<ILogger, StandardErrorLogger>();
            CoreContext.Container.AddSingleton<IWidgetVariantLifetimeManagerFactory, WidgetVariantLifetimeManagerFactory>();
        }

        public CoreContext CoreContext { get; } = new CoreContext();
    }
}

namespace Ace
{
    public interface ILibraryActivator
    {
        void SetContainer(IServiceCollection container);
        void Initialise();
    }

    public abstract class AbstractLibraryActivator : ILibraryActivator
    {
        private IServiceCollection _container;

        public void SetContainer(IServiceCollection container)
        {
            _container = container;
        }

        public void Initialise()
        {
            BeforeInitialise(_container);
        }

        protected abstract void BeforeInitialise(IServiceCollection containerRegister);
    }
}

namespace Ace.Container
{
    public enum LifetimeScopeEnum
    {
        Singleton,
        Transient
    }

    public static class ContainerExtensions
    {
        /// <summary>
        /// Registers the implementation as a keyed service under the alias, as its service type and
        /// as an object, so that GetAliasedService finds it by the alias alone.
        /// </summary>
        public static void AddAliasedWithLifetime(this IServiceCollection services, Type serviceType, Type implementationType, string alias, LifetimeScopeEnum lifetime)
        {
            var serviceLifetime = lifetime == LifetimeScopeEnum.Transient ? ServiceLifetime.Transient : ServiceLifetime.Singleton;
            services.Add(new ServiceDescriptor(serviceType, alias, implementationType, serviceLifetime));
            services.Add(new ServiceDescriptor(typeof(object), alias, (provider, key) => provider.GetRequiredKeyedService(serviceType, key), serviceLifetime));
        }

        /// <summary>
        /// Null for an alias that nobody registered.
        /// </summary>
        public static object GetAliasedService(this IServiceProvider serviceProvider, string alias)
        {
            return serviceProvider.GetKeyedService<object>(alias);
        }
    }
}

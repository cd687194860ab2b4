/*
 * Checks that Program.GetManifest yields the assembly's name and version, a type list containing
 * ListWidgetMediator and an empty action list. It then runs the manifest's initialiser into a
 * fresh LibraryContext and builds its container. The mediator found by the configuration's alias
 * must be a new instance on each request, while each of the three factories must resolve to one
 * shared instance.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Ace;
using Ace.ActionsIntents.Actions;
using Ace.Collections.Strategies;
using Ace.Collections.Widget;
using Ace.Collections.Widget.Strategies;
using Ace.Container;
using Ace.Libraries;
using Ace.Manifests;
using Microsoft.Extensions.DependencyInjection;
using Xunit;

namespace Tests
{
    public class ManifestTests
    {
        [Fact]
        public void HostReadsManifestAndRunsInitialiser()
        {
            var manifest = Program.GetManifest();

            var assemblyName = typeof(Program).Assembly.GetName();
            // Single() fails the test when the manifest holds zero values of this type or more
            // than one, so each lookup also asserts that the value is unique.
            var properties = manifest.Values.OfType<LibraryManifestLibraryProperties>().Single();
            Assert.Equal(assemblyName.Name, properties.Name);
            Assert.Equal(assemblyName.Version.ToString(), properties.Version);
            Assert.Contains(typeof(ListWidgetMediator), manifest.Values.OfType<Type[]>().Single());
            Assert.Empty(manifest.Values.OfType<List<ActionConfiguration>>().Single());

            var context = new LibraryContext();
            manifest.Values.OfType<Action<ILibraryContext>>().Single()(context);
            var services = context.CoreContext.Container.BuildServiceProvider();

            var mediatorAlias = new ListWidgetConfiguration().MediatorType;
            var mediator = Assert.IsType<ListWidgetMediator>(services.GetAliasedService(mediatorAlias));
            Assert.NotSame(mediator, services.GetAliasedService(mediatorAlias));
            Assert.Same(services.GetRequiredService<IListProviderFactory>(), services.GetRequiredService<IListProviderFactory>());
            Assert.Same(services.GetRequiredService<IListRenderStrategyFactory>(), services.GetRequiredService<IListRenderStrategyFactory>());
            Assert.Same(services.GetRequiredService<IListLayoutUpdateStrategyFactory>(), services.GetRequiredService<IListLayoutUpdateStrategyFactory>());
        }

        /// <summary>
        /// Gives a concrete configuration so the test can read the mediator alias that
        /// AbstractListWidgetConfiguration supplies.
        /// </summary>
        private class ListWidgetConfiguration : AbstractListWidgetConfiguration
        {}
    }
}

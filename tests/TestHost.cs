/*
 * Builds the services the widget tests share, and supplies recording doubles for the list
 * provider, the two strategies and the presenter. TestHost runs the manifest initialiser, then
 * registers the doubles under "Lists", "Render" and "Layout" before building the provider. Model
 * points a configuration model at those aliases. CreateWidget resolves a mediator through the
 * configuration, initialises it with the shared Presenter and Context and, by default, displays
 * it. The doubles keep renders, calls and disposal so tests can assert on them afterwards.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Ace;
using Ace.Collections.Strategies;
using Ace.Collections.Widget;
using Ace.Collections.Widget.Strategies;
using Ace.Container;
using Ace.Core.Context;
using Ace.Libraries;
using Ace.Widgets.Mediators;
using Ace.Widgets.Variants;
using Microsoft.Extensions.DependencyInjection;

namespace Tests
{
    /// <summary>
    /// Joins the library as the example does: manifest, initialiser, container, a mediator by the
    /// configuration's alias, initialise and display. The caller's parts are singletons here, so a
    /// test can see them.
    /// </summary>
    internal class TestHost
    {
        private readonly ServiceProvider _services;

        public TestHost()
        {
            var libraryContext = new LibraryContext();
            Program.GetManifest().Values.OfType<Action<ILibraryContext>>().Single()(libraryContext);
            var container = libraryContext.CoreContext.Container;
            // These registrations must come before BuildServiceProvider, because the built
            // provider does not see anything added to the collection afterwards.
            container.AddAliasedWithLifetime(typeof(IListProvider), typeof(TestListProvider), "Lists", LifetimeScopeEnum.Singleton);
            container.AddAliasedWithLifetime(typeof(IListRenderStrategy), typeof(TestRenderStrategy), "Render", LifetimeScopeEnum.Singleton);
            container.AddAliasedWithLifetime(typeof(IListLayoutUpdateStrategy), typeof(TestLayoutStrategy), "Layout", LifetimeScopeEnum.Singleton);
            _services = container.BuildServiceProvider();
        }

        public WidgetContext Context { get; } = new WidgetContext();

        public TestPresenter Presenter { get; } = new TestPresenter();

        public TestListProvider Provider
        {
            get { return (TestListProvider)_services.GetAliasedService("Lists"); }
        }

        public TestRenderStrategy RenderStrategy
        {
            get { return (TestRenderStrategy)_services.GetAliasedService("Render"); }
        }

        public TestLayoutStrategy LayoutStrategy
        {
            get { return (TestLayoutStrategy)_services.GetAliasedService("Layout"); }
        }

        public List<VariantLifetimeManager> Variants
        {
            // Casts the factory to its concrete type to reach Built, so this throws
            // InvalidCastException if the container supplies another implementation.
            get { return ((WidgetVariantLifetimeManagerFactory)_services.GetRequiredService<IWidgetVariantLifetimeManagerFactory>()).Built; }
        }

        /// <summary>
        /// Fills the given model, or a new one when null, so the provider and render configurations
        /// name the test aliases. Any earlier provider, render or key settings on a passed model
        /// are overwritten.
        /// </summary>
        public static ListWidgetConfigurationModel Model(object listKey, ListWidgetConfigurationModel model = null)
        {
            model = model ?? new ListWidgetConfigurationModel();
            model.ListProviderConfiguration = new Named("Lists");
            model.ListRenderStrategyConfiguration = new Named("Render");
            model.ListKey = listKey;
            return model;
        }

        public WidgetMediator CreateWidget(ListWidgetConfigurationModel model, bool display = true)
        {
            // A ContextAwareListWidgetConfigurationModel needs ContextAwareConfiguration, whose
            // ContextPropertyOfInterest casts ConfigurationModel to that model type; other models
            // get the plain configuration.
            AbstractListWidgetConfiguration configuration = model is ContextAwareListWidgetConfigurationModel ? new ContextAwareConfiguration() : new Configuration();
            configuration.WidgetId = "widget";
            configuration.CustomisationModel = model;
            // Initialise runs after WidgetId and CustomisationModel are set, and before
            // MediatorType is read in the next step.
            configuration.Initialise();

            var mediator = (WidgetMediator)_services.GetAliasedService(configuration.MediatorType);
            mediator.Initialise(configuration, Presenter, Context);
            if (display)
            {
                // Passing display as false leaves the mediator initialised but not displayed, so a
                // test can call Display itself.
                mediator.Display("container");
            }

            return mediator;
        }
    }

    internal class Configuration : AbstractListWidgetConfiguration
    {}

    internal class ContextAwareConfiguration : AbstractListWidgetConfiguration, IContextAwareListWidgetConfiguration
    {
        public string ContextPropertyOfInterest
        {
            get { return ((ContextAwareListWidgetConfigurationModel)ConfigurationModel).ContextPropertyOfInterest; }
        }
    }

    /// <summary>
    /// Serves as the configuration for all three kinds: TypeName and StrategyName both return the
    /// alias passed in, and UpdateLayoutNotification is fixed.
    /// </summary>
    internal class Named : IListProviderConfiguration, IListRenderStrategyConfiguration, IListLayoutUpdateStrategyConfiguration
    {
        public Named(string name)
        {
            TypeName = name;
        }

        public string TypeName { get; }

        public string StrategyName
        {
            get { return TypeName; }
        }

        public string UpdateLayoutNotification
        {
            get { return "relayout"; }
        }
    }

    internal class TestListProvider : IListProvider
    {
        public Dictionary<object, object[]> Lists { get; } = new Dictionary<object, object[]>();

        public string UpdateNotification
        {
            get { return "updated"; }
        }

        /// <summary>
        /// Returns null rather than an empty array for an unknown key, since TryGetValue leaves
        /// items at its default.
        /// </summary>
        public object[] GetListItemKeys(object key)
        {
            object[] items;
            Lists.TryGetValue(key, out items);
            return items;
        }
    }

    internal class TestRenderStrategy : AbstractListRenderStrategy
    {
        public List<List<ListWidgetModel>> Renders { get; } = new List<List<ListWidgetModel>>();

        public string ParentName { get; private set; }

        public bool Disposed { get; private set; }

        public IListRenderStrategyConfiguration ConfiguredWith
        {
            get { return Configuration; }
        }

        /// <summary>
        /// Keeps every rendered list in order, but only the latest parent name.
        /// </summary>
        public override void RenderList(List<ListWidgetModel> listItems, string parentName)
        {
            Renders.Add(listItems);
            ParentName = parentName;
        }

        public override void Dispose()
        {
            Disposed = true;
        }
    }

    internal class TestLayoutStrategy : IListLayoutUpdateStrategy
    {
        private int _layouts;

        public bool UpdatesLayout { get; set; } = true;

        public string WidgetId { get; private set; }

        public bool Disposed { get; private set; }

        public void Configure(IListLayoutUpdateStrategyConfiguration configuration, string widgetId)
        {
            WidgetId = widgetId;
        }

        public bool ShouldUpdateLayout()
        {
            return UpdatesLayout;
        }

        public object GetLayoutData()
        {
            // The counter increments before concatenation, so successive calls give "layout1",
            // then "layout2", which lets tests tell layout updates apart.
            return "layout" + ++_layouts;
        }

        public void Dispose()
        {
            Disposed = true;
        }
    }

    /// <summary>
    /// Records each call: "items" with the identifiers, or the layout data.
    /// </summary>
    internal class TestPresenter : IListWidgetPresenter
    {
        public List<string> Calls { get; } = new List<string>();

        public List<ListWidgetModel[]> Items { get; } = new List<ListWidgetModel[]>();

        public string EmptyContainerKey { get; private set; }

        public void CreateEmptyWidgetContainer(string containerKey)
        {
            EmptyContainerKey = containerKey;
        }

        public void SetItems(ListWidgetModel[] items)
        {
            Items.Add(items);
            // Items with identifiers a and b are recorded as "items a,b"; an empty array gives
            // "items ".
            Calls.Add("items " + string.Join(",", items.Select(item => item.Identifier)));
        }

        public void UpdateLayout(object layoutData)
        {
            Calls.Add((string)layoutData);
        }
    }
}

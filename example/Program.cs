// Runs the library as its host and its caller would: the host's part reads the manifest, runs the
// initialiser and drives the widgets; the caller's part is the provider, strategies, presenter and
// configurations below.
using System;
using System.Collections.Generic;
using System.Linq;
using Ace.Collections.Strategies;
using Ace.Collections.Widget;
using Ace.Collections.Widget.Strategies;
using Ace.Container;
using Ace.Core.Context;
using Ace.Libraries;
using Ace.Widgets.Mediators;
using Ace.Widgets.Variants;
using Microsoft.Extensions.DependencyInjection;

// The host's part.
var libraryContext = new LibraryContext();
var manifest = Ace.Program.GetManifest();
// Exactly one manifest value must be an Action<ILibraryContext>, or Single throws. It is the
// library's initialiser. It runs before the caller's registrations and before
// BuildServiceProvider, so it works on the same container that CreateWidget later resolves
// mediators from.
manifest.Values.OfType<Action<ILibraryContext>>().Single()(libraryContext);

// The caller's registrations.
var container = libraryContext.CoreContext.Container;
// Each alias matches a name that the configurations below carry. The provider is a singleton, so
// the instance fetched below, whose Lists this program edits, is the one resolved under
// "InMemoryLists" everywhere. The strategies are transient, so each resolution gets its own parent
// name and layout counter.
container.AddAliasedWithLifetime(typeof(IListProvider), typeof(InMemoryListProvider), "InMemoryLists", LifetimeScopeEnum.Singleton);
container.AddAliasedWithLifetime(typeof(IListRenderStrategy), typeof(ConsoleRenderStrategy), "ConsoleRender", LifetimeScopeEnum.Transient);
container.AddAliasedWithLifetime(typeof(IListLayoutUpdateStrategy), typeof(CountingLayoutStrategy), "CountingLayout", LifetimeScopeEnum.Transient);

// Every registration must be in the collection by now; the built provider does not see services
// added afterwards.
var services = container.BuildServiceProvider();
var lists = (InMemoryListProvider)services.GetAliasedService("InMemoryLists");
// Cast to the concrete factory to read Built. The host's context registers that class as a
// singleton, so this one list gathers the variants of every widget.
var variants = (WidgetVariantLifetimeManagerFactory)services.GetRequiredService<IWidgetVariantLifetimeManagerFactory>();
var widgetContext = new WidgetContext();
var widgets = new List<WidgetMediator>();
// Keyed by widget id. PrintVariants looks each variant's ParentName up here, and throws
// KeyNotFoundException for a name no widget was created with.
var presenters = new Dictionary<string, ConsolePresenter>();

lists.Lists["fruits"] = new object[] { "apple", "pear" };
lists.Lists["vegetables"] = new object[] { "leek", "kale", "bean" };
lists.Lists["berries"] = new object[] { "elder" };
// Set before the context-aware widget exists. ContextAwareListFollowsItsPropertyOnly shows that
// such a widget reads the value when it is created, so selected-list starts on vegetables.
widgetContext.SetProperty("selectedList", "vegetables");

WidgetMediator CreateWidget(string widgetId, AbstractListWidgetConfiguration configuration, ListWidgetConfigurationModel model, bool display)
{
    // The id and the model go in before Initialise, which reads the model. As
    // ModelKeyReplacesListKeyUnlessNull checks, a non-null ListKey in the model replaces the
    // configuration's own.
    configuration.WidgetId = widgetId;
    configuration.CustomisationModel = model;
    configuration.Initialise();

    // An alias nobody registered gives null, which then fails at Initialise with
    // NullReferenceException. A service of another type fails the cast instead.
    var mediator = (WidgetMediator)services.GetAliasedService(configuration.MediatorType);
    widgets.Add(mediator);
    presenters[widgetId] = new ConsolePresenter(widgetId);
    mediator.Initialise(configuration, presenters[widgetId], widgetContext);
    // A widget that is never displayed stays not ready, so step 6 prints False. Displayed widgets
    // get a container key such as "fruit-list-container".
    if (display)
    {
        mediator.Display(widgetId + "-container");
    }

    Console.WriteLine("{0} ready: {1}", widgetId, mediator.IsReady);
    return mediator;
}

void PrintVariants()
{
    foreach (var variant in variants.Built)
    {
        // Compares against the key the presenter was last given; each CreateEmptyWidgetContainer
        // call overwrites that key.
        var inEmptyContainer = variant.BuildModel.WidgetContainerKey == presenters[variant.BuildModel.ParentName].EmptyContainerKey;
        Console.WriteLine("variant builder: {0} {1} for {2}, in its empty container: {3}, started: {4}, disposed: {5}", variant.BuildModel.VariantType, variant.BuildModel.VariantName, variant.BuildModel.ParentName, inEmptyContainer, variant.IsStarted, variant.IsDisposed);
    }
}

Console.WriteLine("1. both widgets shown");
CreateWidget("fruit-list", new ListConfiguration(), new ListWidgetConfigurationModel
{
    ListProviderConfiguration = new ProviderConfiguration("InMemoryLists"),
    ListRenderStrategyConfiguration = new RenderStrategyConfiguration("ConsoleRender"),
    ListLayoutUpdateStrategyConfiguration = new LayoutStrategyConfiguration("CountingLayout", "layoutChanged"),
    ListKey = "fruits",
    EmptyWidgetVariantType = "Placeholder",
    EmptyWidgetVariantName = "NoFruit"
}, true);
// No ListKey here: the key comes from the context property selectedList.
// ContextAwareListConfiguration needs exactly this model type.
CreateWidget("selected-list", new ContextAwareListConfiguration(), new ContextAwareListWidgetConfigurationModel
{
    ListProviderConfiguration = new ProviderConfiguration("InMemoryLists"),
    ListRenderStrategyConfiguration = new RenderStrategyConfiguration("ConsoleRender"),
    EmptyWidgetVariantType = "Placeholder",
    EmptyWidgetVariantName = "NoSelection",
    ContextPropertyOfInterest = "selectedList"
}, true);

Console.WriteLine("2. fruits changed and notified, then berries changed and notified");
// A new array with an extra item. A new array holding equal items would render nothing, as
// RendersOneModelPerKeyAndSkipsUnchangedKeys checks.
lists.Lists["fruits"] = new object[] { "apple", "pear", "plum" };
widgetContext.SendNotification(lists.UpdateNotification, "fruits");
// Neither widget is on berries yet, so nothing renders. These items are still what selected-list
// shows after step 4.
lists.Lists["berries"] = new object[] { "elder", "rowan" };
widgetContext.SendNotification(lists.UpdateNotification, "berries");

Console.WriteLine("3. layout notification");
// Matches fruit-list's UpdateLayoutNotification. CountingLayoutStrategy always agrees to update,
// so that widget's presenter prints the next value of the strategy's counter.
widgetContext.SendNotification("layoutChanged", null);

Console.WriteLine("4. context property selectedList set to berries");
// selected-list switches to berries and renders [elder, rowan], the items set in step 2.
widgetContext.SetProperty("selectedList", "berries");

Console.WriteLine("5. fruits and berries emptied and notified, then fruits filled and notified");
lists.Lists["fruits"] = new object[0];
widgetContext.SendNotification(lists.UpdateNotification, "fruits");
// A null value. GetListItemKeys returns it as is, and it counts as an empty list, like the empty
// fruits array above.
lists.Lists["berries"] = null;
widgetContext.SendNotification(lists.UpdateNotification, "berries");
PrintVariants();
// Items arriving for fruits make fruit-list dispose its NoFruit variant. So the PrintVariants
// after this shows that variant disposed, and NoSelection not disposed.
lists.Lists["fruits"] = new object[] { "fig" };
widgetContext.SendNotification(lists.UpdateNotification, "fruits");
PrintVariants();

Console.WriteLine("6. a widget with no render strategy configuration initialised");
// No render strategy configuration: MissingConfigurationsAreLoggedWithTheComponentName shows this
// is logged to standard error and initialisation goes on. A missing provider configuration would
// end in NullReferenceException.
CreateWidget("unrendered-list", new ListConfiguration(), new ListWidgetConfigurationModel
{
    ListProviderConfiguration = new ProviderConfiguration("InMemoryLists"),
    ListKey = "fruits"
}, false);

Console.WriteLine("7. all widgets disposed");
// Disposing a widget disposes its strategies and variants, so the last PrintVariants shows both
// variants disposed.
foreach (var widget in widgets)
{
    widget.Dispose();
}

PrintVariants();

// The caller's part.
class InMemoryListProvider : IListProvider
{
    /// <summary>
    /// Keys are compared by object equality. A key may map to null, as berries does in step 5.
    /// </summary>
    public Dictionary<object, object[]> Lists { get; } = new Dictionary<object, object[]>();

    /// <summary>
    /// Widgets listen for this name; the notification body carries the key of the changed list.
    /// </summary>
    public string UpdateNotification
    {
        get { return "listsUpdated"; }
    }

    public object[] GetListItemKeys(object key)
    {
        // A missing key and a key mapped to null both return null, since TryGetValue leaves items
        // null when it finds nothing.
        object[] items;
        Lists.TryGetValue(key, out items);
        return items;
    }
}

class ConsoleRenderStrategy : AbstractListRenderStrategy
{
    private string _parentName;

    public override void RenderList(List<ListWidgetModel> listItems, string parentName)
    {
        // Kept only for the message in Dispose. That name is empty if RenderList never ran.
        _parentName = parentName;
        Console.WriteLine("render strategy {0}: {1} renders [{2}]", Configuration.StrategyName, parentName, string.Join(", ", listItems.Select(item => item.Identifier)));
    }

    public override void Dispose()
    {
        Console.WriteLine("render strategy {0}: {1} disposed", Configuration.StrategyName, _parentName);
    }
}

class CountingLayoutStrategy : IListLayoutUpdateStrategy
{
    private string _widgetId;
    private int _layouts;

    public void Configure(IListLayoutUpdateStrategyConfiguration configuration, string widgetId)
    {
        _widgetId = widgetId;
    }

    public bool ShouldUpdateLayout()
    {
        return true;
    }

    public object GetLayoutData()
    {
        // Pre-increment, so the first call gives "layout 1 of fruit-list".
        return "layout " + ++_layouts + " of " + _widgetId;
    }

    public void Dispose()
    {
        Console.WriteLine("layout strategy: {0} disposed", _widgetId);
    }
}

class ConsolePresenter : IListWidgetPresenter
{
    private readonly string _widgetId;

    public ConsolePresenter(string widgetId)
    {
        _widgetId = widgetId;
    }

    public string EmptyContainerKey { get; private set; }

    public void CreateEmptyWidgetContainer(string containerKey)
    {
        EmptyContainerKey = containerKey;
        Console.WriteLine("presenter {0}: empty widget container created", _widgetId);
    }

    public void SetItems(ListWidgetModel[] items)
    {
        Console.WriteLine("presenter {0}: items [{1}]", _widgetId, string.Join(", ", items.Select(item => item.Identifier + " in " + item.ContainerKey)));
    }

    public void UpdateLayout(object layoutData)
    {
        Console.WriteLine("presenter {0}: {1}", _widgetId, layoutData);
    }
}

class ListConfiguration : AbstractListWidgetConfiguration
{}

class ContextAwareListConfiguration : AbstractListWidgetConfiguration, IContextAwareListWidgetConfiguration
{
    public string ContextPropertyOfInterest
    {
        // The cast throws InvalidCastException for any other model type, so this configuration
        // must be paired with a ContextAwareListWidgetConfigurationModel.
        get { return ((ContextAwareListWidgetConfigurationModel)ConfigurationModel).ContextPropertyOfInterest; }
    }
}

class ProviderConfiguration : IListProviderConfiguration
{
    public ProviderConfiguration(string typeName)
    {
        TypeName = typeName;
    }

    public string TypeName { get; }
}

class RenderStrategyConfiguration : IListRenderStrategyConfiguration
{
    public RenderStrategyConfiguration(string strategyName)
    {
        StrategyName = strategyName;
    }

    public string StrategyName { get; }
}

class LayoutStrategyConfiguration : IListLayoutUpdateStrategyConfiguration
{
    public LayoutStrategyConfiguration(string strategyName, string updateLayoutNotification)
    {
        StrategyName = strategyName;
        UpdateLayoutNotification = updateLayoutNotification;
    }

    public string StrategyName { get; }

    public string UpdateLayoutNotification { get; }
}

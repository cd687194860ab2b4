/*
 * Checks the list widget through a TestHost that holds the provider's lists, the shared context,
 * and the presenter, strategies and variants that the assertions inspect. Each test fills
 * Provider.Lists and builds a model with TestHost.Model. It then creates the widget and drives it
 * with context properties and notifications. Finally it asserts the presenter and strategy calls
 * in order; Presenter.Calls reads as entries like "items 1" or "layout1".
 */
using System;
using System.IO;
using System.Linq;
using Ace.Collections.Strategies;
using Ace.Collections.Widget;
using Ace.Collections.Widget.Strategies;
using Xunit;

namespace Tests
{
    public class ListWidgetTests
    {
        /// <summary>
        /// xUnit builds a new instance for each fact, so no host state carries between tests.
        /// </summary>
        private readonly TestHost _host = new TestHost();

        [Fact]
        public void RendersOneModelPerKeyAndSkipsUnchangedKeys()
        {
            _host.Provider.Lists["list"] = new object[] { 41, 42 };
            var model = TestHost.Model("list");
            _host.CreateWidget(model);

            var items = Assert.Single(_host.Presenter.Items);
            // The identifiers are the list's keys in order. Each container key holds the widget id
            // and the identifier, and no two items share one.
            Assert.Equal(new object[] { 41, 42 }, items.Select(item => item.Identifier));
            Assert.All(items, item => Assert.Contains("widget", item.ContainerKey));
            Assert.All(items, item => Assert.Contains(item.Identifier.ToString(), item.ContainerKey));
            Assert.NotEqual(items[0].ContainerKey, items[1].ContainerKey);
            // The render strategy gets the same models as the presenter. It is named for the
            // widget and configured with the model's own configuration object.
            Assert.Equal(items, Assert.Single(_host.RenderStrategy.Renders));
            Assert.Equal("widget", _host.RenderStrategy.ParentName);
            Assert.Same(model.ListRenderStrategyConfiguration, _host.RenderStrategy.ConfiguredWith);

            // A new array with equal items is no change, so there is no second SetItems.
            _host.Provider.Lists["list"] = new object[] { 41, 42 };
            _host.Context.SendNotification(_host.Provider.UpdateNotification, "list");
            Assert.Single(_host.Presenter.Items);

            _host.Provider.Lists["list"] = new object[] { 43 };
            _host.Context.SendNotification(_host.Provider.UpdateNotification, "list");
            // After a real change, the second SetItems holds only 43, and the strategy has
            // rendered twice.
            Assert.Equal(43, Assert.Single(_host.Presenter.Items[1]).Identifier);
            Assert.Equal(2, _host.RenderStrategy.Renders.Count);
        }

        [Fact]
        public void UpdateNotificationRendersOnlyForAKeyEqualToTheListKey()
        {
            // The key is boxed here and boxed again at each SendNotification. The match at 7
            // therefore shows the key is compared by equality, not by reference; 8 is ignored.
            object key = 7;
            _host.Provider.Lists[key] = new object[] { 1 };
            _host.CreateWidget(TestHost.Model(key));
            _host.Provider.Lists[key] = new object[] { 2 };

            _host.Context.SendNotification(_host.Provider.UpdateNotification, 8);
            Assert.Equal(new[] { "items 1" }, _host.Presenter.Calls);

            _host.Context.SendNotification(_host.Provider.UpdateNotification, 7);
            Assert.Equal(new[] { "items 1", "items 2" }, _host.Presenter.Calls);
        }

        [Fact]
        public void EmptyListBuildsAndStartsEmptyVariantUntilItemsArrive()
        {
            _host.Provider.Lists["list"] = new object[0];
            var model = TestHost.Model("list");
            model.EmptyWidgetVariantType = "type";
            model.EmptyWidgetVariantName = "name";
            _host.CreateWidget(model);

            var variant = Assert.Single(_host.Variants);
            // The variant is built into the container the presenter was asked to create, under the
            // widget id, and it is started at once.
            Assert.Equal(_host.Presenter.EmptyContainerKey, variant.BuildModel.WidgetContainerKey);
            Assert.Equal(new[] { "widget", "type", "name" }, new[] { variant.BuildModel.ParentName, variant.BuildModel.VariantType, variant.BuildModel.VariantName });
            Assert.True(variant.IsStarted);
            Assert.False(variant.IsDisposed);

            _host.Provider.Lists["list"] = new object[] { 1 };
            _host.Context.SendNotification(_host.Provider.UpdateNotification, "list");
            Assert.True(variant.IsDisposed);
        }

        [Fact]
        public void NullListWithoutVariantNameRendersEmptyAndBuildsNothing()
        {
            // Nothing is stored under "missing", so the list is null. With no variant name, the
            // presenter still gets one empty SetItems and no variant is built.
            var model = TestHost.Model("missing");
            model.EmptyWidgetVariantType = "type";
            _host.CreateWidget(model);

            Assert.Empty(Assert.Single(_host.Presenter.Items));
            Assert.Empty(_host.Variants);
        }

        [Fact]
        public void LayoutStrategySendsLayoutBeforeItemsWhenItSaysSo()
        {
            _host.Provider.Lists["list"] = new object[] { 1 };
            var model = TestHost.Model("list");
            model.ListLayoutUpdateStrategyConfiguration = new Named("Layout");
            _host.CreateWidget(model);

            Assert.Equal("widget", _host.LayoutStrategy.WidgetId);
            // On creation the layout comes before the items. The layout notification alone yields
            // only a layout. Once the strategy declines, an item change yields the items alone.
            Assert.Equal(new[] { "layout1", "items 1" }, _host.Presenter.Calls);

            _host.Context.SendNotification(model.ListLayoutUpdateStrategyConfiguration.UpdateLayoutNotification, null);
            Assert.Equal(new[] { "layout1", "items 1", "layout2" }, _host.Presenter.Calls);

            _host.LayoutStrategy.UpdatesLayout = false;
            _host.Provider.Lists["list"] = new object[] { 2 };
            _host.Context.SendNotification(_host.Provider.UpdateNotification, "list");
            Assert.Equal(new[] { "layout1", "items 1", "layout2", "items 2" }, _host.Presenter.Calls);
        }

        [Fact]
        public void ContextAwareListFollowsItsPropertyOnly()
        {
            _host.Provider.Lists["first"] = new object[] { 1 };
            _host.Provider.Lists["second"] = new object[] { 2 };
            _host.Context.SetProperty("selected", "first");
            // The model's key "configured" has no list. The widget renders "first", the value of
            // its context property, instead.
            _host.CreateWidget(TestHost.Model("configured", new ContextAwareListWidgetConfigurationModel { ContextPropertyOfInterest = "selected" }));
            Assert.Equal(new[] { "items 1" }, _host.Presenter.Calls);

            _host.Context.SetProperty("other", "second");
            Assert.Equal(new[] { "items 1" }, _host.Presenter.Calls);

            _host.Context.SetProperty("selected", "second");
            Assert.Equal(new[] { "items 1", "items 2" }, _host.Presenter.Calls);
        }

        [Fact]
        public void MissingConfigurationsAreLoggedWithTheComponentName()
        {
            // Console.Error is swapped so the logger's output can be read. It is restored in
            // finally so later tests write to the real stream.
            var standardError = Console.Error;
            var errors = new StringWriter();
            Console.SetError(errors);
            try
            {
                var model = TestHost.Model("list");
                // A missing render configuration is logged by name without an exception, and the
                // provider is not mentioned.
                model.ListRenderStrategyConfiguration = null;
                _host.CreateWidget(model, false);
                Assert.Contains(nameof(IListRenderStrategyConfiguration), errors.ToString());
                Assert.DoesNotContain(nameof(IListProviderConfiguration), errors.ToString());

                model = TestHost.Model("list");
                model.ListProviderConfiguration = null;
                // A missing provider configuration is logged and then throws. The writer still
                // holds the first run's text, so this check reads the combined output.
                Assert.Throws<NullReferenceException>(() => _host.CreateWidget(model, false));
                Assert.Contains(nameof(IListProviderConfiguration), errors.ToString());
            }
            finally
            {
                Console.SetError(standardError);
            }
        }

        [Fact]
        public void ModelKeyReplacesListKeyUnlessNull()
        {
            // With a model whose ListKey is null, Initialise keeps the configuration's key. A
            // model key replaces it on a later Initialise.
            var configuration = new Configuration { CustomisationModel = new ListWidgetConfigurationModel() };
            configuration.ListKey = "kept";
            configuration.Initialise();
            Assert.Equal("kept", configuration.ListKey);

            configuration.CustomisationModel = new ListWidgetConfigurationModel { ListKey = "model" };
            configuration.Initialise();
            Assert.Equal("model", configuration.ListKey);
        }

        [Fact]
        public void WidgetIsReadyOnceDisplayedAndDisposesWhatItBuilt()
        {
            _host.Provider.Lists["list"] = new object[0];
            var model = TestHost.Model("list");
            model.ListLayoutUpdateStrategyConfiguration = new Named("Layout");
            model.EmptyWidgetVariantType = "type";
            model.EmptyWidgetVariantName = "name";
            // Created without Display, so the widget is not ready until Display is called.
            var widget = _host.CreateWidget(model, false);
            Assert.False(widget.IsReady);

            widget.Display("container");
            Assert.True(widget.IsReady);

            // Disposing the widget disposes both strategies and the variant built for the empty
            // list.
            widget.Dispose();
            Assert.True(_host.RenderStrategy.Disposed);
            Assert.True(_host.LayoutStrategy.Disposed);
            Assert.True(Assert.Single(_host.Variants).IsDisposed);
        }
    }
}

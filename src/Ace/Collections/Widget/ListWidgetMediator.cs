/*
 * Drives a list widget. It asks a list provider for item keys under the current list key, turns
 * each key into a model with its own container key, and passes the models to the presenter and a
 * render strategy. Provider and strategies are built lazily by alias through the injected
 * factories. Renders run on reconfigure and on a provider update for the current key. After the
 * first render, an unchanged key array skips the render. With no keys it builds the configured
 * empty-state variant into a dedicated container, and disposes it once keys appear.
 */
using System.Collections.Generic;
using Ace.Collections.Strategies;
using Ace.Collections.Widget.Strategies;
using Ace.Core.Context;
using Ace.Core.Lifetime;
using Ace.Core.Notifications;
using Ace.Library.Build.CompilerServices.Attributes;
using Ace.Logging;
using Ace.Variants;
using Ace.Widgets.Mediators;
using Ace.Widgets.Variants;

namespace Ace.Collections.Widget
{
    [RegisterType("rtvkr")]
    public class ListWidgetMediator : WidgetMediator
    {
        private readonly IListProviderFactory _listProviderFactory;
        private readonly IListRenderStrategyFactory _listRenderStrategyFactory;
        private readonly IListLayoutUpdateStrategyFactory _listLayoutUpdateStrategyFactory;
        private readonly IWidgetVariantLifetimeManagerFactory _widgetLifetimeManagerFactory;
        private readonly ILogger _logger;

        /// <summary>
        /// Models from the last render, in key order; null until the first render.
        /// </summary>
        private List<ListWidgetModel> _listItemsData;
        private IListProvider _listProvider;
        private IListRenderStrategy _listRenderStrategy;
        private IListLayoutUpdateStrategy _listLayoutUpdateStrategy;
        /// <summary>
        /// Keys from the last render. They stay null only before the first render, because
        /// RenderList stores an empty array for a null result; ForceRender compares new keys
        /// against them.
        /// </summary>
        private object[] _previousListData;
        /// <summary>
        /// Build handle of the empty-state variant. It is non-null while the variant exists, which
        /// tells DisposeEmptyWidget there is something to dispose.
        /// </summary>
        private ILifetimeManager _emptyWidgetBuildLifetimeManager;

        /// <summary>
        /// Built on first access and cached. A null result is not cached, so each later access
        /// builds again and logs again.
        /// </summary>
        protected IListProvider ListProvider
        {
            get
            {
                if (_listProvider == null)
                {
                    _listProvider = BuildListProvider();
                }

                return _listProvider;
            }
        }

        protected IListRenderStrategy ListRenderStrategy
        {
            get
            {
                if (_listRenderStrategy == null)
                {
                    _listRenderStrategy = BuildListRenderStrategy();
                }

                return _listRenderStrategy;
            }
        }

        protected IListLayoutUpdateStrategy ListLayoutUpdateStrategy
        {
            get
            {
                if (_listLayoutUpdateStrategy == null)
                {
                    _listLayoutUpdateStrategy = BuildListLayoutUpdateStrategy();
                }

                return _listLayoutUpdateStrategy;
            }
        }

        public ListWidgetMediator(IListProviderFactory listProviderFactory, IListRenderStrategyFactory listRenderStrategyFactory, IListLayoutUpdateStrategyFactory listLayoutUpdateStrategyFactory, IWidgetVariantLifetimeManagerFactory widgetLifetimeManagerFactory, ILogger logger)
        {
            _listProviderFactory = listProviderFactory;
            _listRenderStrategyFactory = listRenderStrategyFactory;
            _listLayoutUpdateStrategyFactory = listLayoutUpdateStrategyFactory;
            _widgetLifetimeManagerFactory = widgetLifetimeManagerFactory;
            _logger = logger;
        }

        protected override void OnInitialise()
        {
            // Reading the property builds the render strategy now, and it is handed to
            // DisposableContainer like the layout strategy and the empty-state handle.
            DisposableContainer.Register(ListRenderStrategy);

            TrySetListKeyFromContext();

            // Container for the empty-state variant; BuildEmptyWidget targets the same key.
            GetListWidgetPresenter().CreateEmptyWidgetContainer(GetWidgetContainerKey(StringTable.GetStringEntry7()));
        }

        protected override void SetContextInterestMap()
        {
            if (string.IsNullOrEmpty(GetContextPropertyOfInterest()))
            {
                return;
            }

            AddContextPropertyInterest(GetContextPropertyOfInterest());
        }

        protected override void OnContextChanged(ContextChangedEventArgs contextChangedArgs)
        {
            if (!contextChangedArgs.HasProperty(GetContextPropertyOfInterest()))
            {
                return;
            }

            // The key is replaced before the base handling runs, so anything that handling
            // triggers sees the new key.
            GetListWidgetConfiguration().ListKey = contextChangedArgs.GetNewPropertyValue<object>(GetContextPropertyOfInterest());

            base.OnContextChanged(contextChangedArgs);

        }

        protected override void OnReconfigure()
        {
            ForceRender();
        }

        /// <summary>
        /// Reports not ready here; readiness is signalled by DisplayInContainer once the base has
        /// displayed the widget.
        /// </summary>
        protected override bool IsWidgetReady()
        {
            return false;
        }

        protected override void DisplayInContainer(string containerKey)
        {
            base.DisplayInContainer(containerKey);

            WidgetReady();
        }

        protected override void SetNotificationMap()
        {
            base.SetNotificationMap();

            AddNotification(ListProvider.UpdateNotification, RenderList);

            // Layout notifications are wired only when a layout configuration exists, matching the
            // optional layout strategy.
            if (GetListWidgetConfiguration().ListLayoutUpdateStrategyConfiguration != null)
            {
                AddActiveNotification(GetListWidgetConfiguration().ListLayoutUpdateStrategyConfiguration.UpdateLayoutNotification, UpdateLayout);
            }
        }

        /// <summary>
        /// Example: with list key 7, a body of 7 re-renders and a body of 8 leaves the list as it
        /// was.
        /// </summary>
        private void RenderList(INotification notification)
        {
            // Compares by value, so an equal key held in a different instance also re-renders.
            if (!Equals(notification.Body, GetListWidgetConfiguration().ListKey))
            {
                return;
            }

            ForceRender();
        }

        private void UpdateLayout(INotification notification)
        {
            UpdateLayout();
        }

        protected override void ForceRender()
        {
            // Keys are fetched on every call, even when they turn out unchanged and no render
            // follows.
            var listItemKeysData = ListProvider.GetListItemKeys(GetListWidgetConfiguration().ListKey);

            // Example: with previous keys [a, b], new keys [a, b] return here; new keys [a], or
            // any first call, render.
            if (!IsRenderNeeded() && ArrayUtils.Compare(_previousListData, listItemKeysData))
            {
                return;
            }

            // Stores the keys and builds the models; the overload after it then pushes them to the
            // layout, the presenter and the strategy.
            RenderList(listItemKeysData);
            RenderList();

            // Null and empty results both show the empty-state variant; any keys remove it.
            if (ArrayUtils.IsNullOrEmpty(listItemKeysData))
            {
                BuildEmptyWidget();
                return;
            }

            DisposeEmptyWidget();
        }

        private bool IsRenderNeeded()
        {
            // True only before the first render, because RenderList always stores a non-null
            // array.
            return _previousListData == null;
        }

        private void RenderList(object[] listItemKeysData)
        {
            if (listItemKeysData == null)
            {
                // Normalised so that IsRenderNeeded turns false and GetListItemsData has an array
                // to count.
                listItemKeysData = new object[0];
            }

            _previousListData = listItemKeysData;
            _listItemsData = GetListItemsData();
        }

        private List<ListWidgetModel> GetListItemsData()
        {
            var listItems = new List<ListWidgetModel>();

            // Example: keys [3, 5] give two models in that order, with container keys built from
            // the texts "3" and "5".
            var listItemCount = ListUtils.GetCount(_previousListData);

            for (var i = 0; i < listItemCount; i++)
            {
                listItems.Add(GetWidgetModel(_previousListData[i]));
            }

            return listItems;
        }

        private ListWidgetModel GetWidgetModel(object listItemKey)
        {
            // The container key comes from the key's text, so keys with equal text, such as 1 and
            // "1", share a container key.
            var containerKey = GetWidgetContainerKey(listItemKey.ToString());
            return new ListWidgetModel(listItemKey, containerKey);
        }

        private void RenderList()
        {
            // Layout data reaches the presenter before the new items, and the presenter gets the
            // items before the render strategy runs.
            UpdateLayout();

            // ToArray gives the presenter a copy, separate from the list the strategy receives.
            GetListWidgetPresenter().SetItems(_listItemsData.ToArray());

            ListRenderStrategy.RenderList(_listItemsData, WidgetId);
        }

        private void UpdateLayout()
        {
            // No-op without a layout configuration, or when the strategy reports that no update is
            // due.
            if (ListLayoutUpdateStrategy == null || !ListLayoutUpdateStrategy.ShouldUpdateLayout())
            {
                return;
            }

            GetListWidgetPresenter().UpdateLayout(ListLayoutUpdateStrategy.GetLayoutData());
        }

        private IListProvider BuildListProvider()
        {
            // A missing provider configuration is logged and leaves the provider null.
            if (GetListWidgetConfiguration().ListProviderConfiguration == null)
            {
                ReportComponentIsNull<IListProviderConfiguration>();
                return null;
            }

            var listProvider = _listProviderFactory.Build(GetListWidgetConfiguration().ListProviderConfiguration.TypeName);
            // Logs when the factory yields null, for example when the alias resolves to something
            // that is not an IListProvider.
            ReportComponentIsNull(listProvider);

            return listProvider;
        }

        private IListRenderStrategy BuildListRenderStrategy()
        {
            if (GetListWidgetConfiguration().ListRenderStrategyConfiguration == null)
            {
                ReportComponentIsNull<IListRenderStrategyConfiguration>();
                return null;
            }

            var listRenderStrategy = _listRenderStrategyFactory.Build(GetListWidgetConfiguration().ListRenderStrategyConfiguration);
            ReportComponentIsNull(listRenderStrategy);

            return listRenderStrategy;
        }

        private IListLayoutUpdateStrategy BuildListLayoutUpdateStrategy()
        {
            // Unlike the provider and render strategy, a missing layout configuration is expected
            // and not logged.
            if (GetListWidgetConfiguration().ListLayoutUpdateStrategyConfiguration == null)
            {
                return null;
            }

            var listLayoutUpdateStrategy = _listLayoutUpdateStrategyFactory.Build(GetListWidgetConfiguration().ListLayoutUpdateStrategyConfiguration, GetListWidgetConfiguration().WidgetId);

            DisposableContainer.Register(listLayoutUpdateStrategy);

            return listLayoutUpdateStrategy;
        }

        /// <summary>
        /// Logs only for null. T is the static type at the call, so BuildListProvider logs the name
        /// IListProvider.
        /// </summary>
        private void ReportComponentIsNull<T>(T component)
        {
            if (component != null)
            {
                return;
            }

            ReportComponentIsNull<T>();
        }

        private void ReportComponentIsNull<T>()
        {
            // Logs two fixed strings and the missing type's short name, such as
            // IListRenderStrategyConfiguration.
            _logger.Error(StringTable.GetStringEntry8(), StringTable.GetStringEntry9(), typeof(T).Name);
        }

        private void TrySetListKeyFromContext()
        {
            // Configurations that are not context-aware, or that lack a property name, keep their
            // configured key.
            if (GetContextAwareListWidgetConfiguration() == null || string.IsNullOrEmpty(GetContextPropertyOfInterest()))
            {
                return;
            }

            GetContextAwareListWidgetConfiguration().ListKey = Context[GetContextPropertyOfInterest()];
        }

        private string GetContextPropertyOfInterest()
        {
            if (GetContextAwareListWidgetConfiguration() == null)
            {
                return null;
            }

            return GetContextAwareListWidgetConfiguration().ContextPropertyOfInterest;
        }

        private IListWidgetPresenter GetListWidgetPresenter()
        {
            return (IListWidgetPresenter)WidgetPresenter;
        }

        private IListWidgetConfiguration GetListWidgetConfiguration()
        {
            return ConfigurationData as IListWidgetConfiguration;
        }

        private IContextAwareListWidgetConfiguration GetContextAwareListWidgetConfiguration()
        {
            return ConfigurationData as IContextAwareListWidgetConfiguration;
        }

        private void BuildEmptyWidget()
        {
            if (!IsEmptyWidgetConfigurationValid(GetListWidgetConfiguration()))
            {
                return;
            }

            // Built into the container created in OnInitialise, under this widget, and started as
            // soon as the build completes.
            var buildModel = new WidgetVariantBuildModel
            {
                ParentName = WidgetId,
                VariantType = GetListWidgetConfiguration().EmptyWidgetVariantType,
                VariantName = GetListWidgetConfiguration().EmptyWidgetVariantName,
                WidgetContainerKey = GetWidgetContainerKey(StringTable.GetStringEntry7()),
                OnBuildComplete = (sender, lifetimeManager) => lifetimeManager.Start()
            };

            _emptyWidgetBuildLifetimeManager = _widgetLifetimeManagerFactory.BuildAsync(buildModel, DisposableContainer);

            // Also handed to DisposableContainer, alongside the explicit disposal in
            // DisposeEmptyWidget.
            DisposableContainer.Register(_emptyWidgetBuildLifetimeManager);
        }

        private void DisposeEmptyWidget()
        {
            if (_emptyWidgetBuildLifetimeManager == null)
            {
                return;
            }

            _emptyWidgetBuildLifetimeManager.Dispose();
            // Cleared so that later renders with keys skip disposal and a later empty render can
            // build a new variant.
            _emptyWidgetBuildLifetimeManager = null;
        }

        private static bool IsEmptyWidgetConfigurationValid(IListWidgetConfiguration widgetConfiguration)
        {
            return !string.IsNullOrEmpty(widgetConfiguration.EmptyWidgetVariantType) && !string.IsNullOrEmpty(widgetConfiguration.EmptyWidgetVariantName);
        }
    }
}

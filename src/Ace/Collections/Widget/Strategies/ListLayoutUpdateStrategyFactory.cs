/*
 * Resolves a layout-update strategy from the service provider by the configuration's StrategyName
 * alias. Before returning it, it calls Configure with that configuration and the widget id, so the
 * caller gets a strategy ready for ShouldUpdateLayout and GetLayoutData. ListWidgetMediator builds
 * one lazily and registers it with its DisposableContainer.
 */
using Ace.Container;
using System;

namespace Ace.Collections.Widget.Strategies
{
    public class ListLayoutUpdateStrategyFactory : IListLayoutUpdateStrategyFactory
    {
        private readonly IServiceProvider _serviceProvider;

        public ListLayoutUpdateStrategyFactory(IServiceProvider serviceProvider)
        {
            _serviceProvider = serviceProvider;
        }

        public IListLayoutUpdateStrategy Build(IListLayoutUpdateStrategyConfiguration listLayoutUpdateStrategyConfiguration, string widgetId)
        {
            var listLayoutUpdateStrategy = _serviceProvider.GetAliasedService(listLayoutUpdateStrategyConfiguration.StrategyName) as IListLayoutUpdateStrategy;
            listLayoutUpdateStrategy.Configure(listLayoutUpdateStrategyConfiguration, widgetId);

            return listLayoutUpdateStrategy;
        }
    }
}

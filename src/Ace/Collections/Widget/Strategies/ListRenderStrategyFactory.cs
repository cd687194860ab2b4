/*
 * Resolves a render strategy by the configuration's StrategyName alias, requiring
 * IConfigurableListRenderStrategy. It calls Configure before returning the strategy as a plain
 * IListRenderStrategy, and AbstractListRenderStrategy keeps that configuration for subclasses.
 */
using Ace.Container;
using System;

namespace Ace.Collections.Widget.Strategies
{
    public class ListRenderStrategyFactory : IListRenderStrategyFactory
    {
        private readonly IServiceProvider _serviceProvider;

        public ListRenderStrategyFactory(IServiceProvider serviceProvider)
        {
            _serviceProvider = serviceProvider;
        }

        public IListRenderStrategy Build(IListRenderStrategyConfiguration renderStrategyConfiguration)
        {
            var listRenderStrategy = _serviceProvider.GetAliasedService(renderStrategyConfiguration.StrategyName) as IConfigurableListRenderStrategy;
            listRenderStrategy.Configure(renderStrategyConfiguration);

            return listRenderStrategy;
        }
    }
}

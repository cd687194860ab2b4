/*
 * The settings ListWidgetMediator reads: the three component configurations, the key passed to the
 * provider, and the variant built when no keys come back. ListKey is writable so context changes
 * can replace it.
 */
using Ace.Collections.Strategies;
using Ace.Collections.Widget.Strategies;
using Ace.Widgets.Configuration;

namespace Ace.Collections.Widget
{
    public interface IListWidgetConfiguration : IWidgetConfiguration
    {
        IListProviderConfiguration ListProviderConfiguration { get; }
        IListRenderStrategyConfiguration ListRenderStrategyConfiguration { get; }
        IListLayoutUpdateStrategyConfiguration ListLayoutUpdateStrategyConfiguration { get; }

        object ListKey { get; set; }

        string EmptyWidgetVariantType { get; }
        string EmptyWidgetVariantName { get; }

        ListWidgetConfigurationModel ConfigurationModel { get; }
    }
}

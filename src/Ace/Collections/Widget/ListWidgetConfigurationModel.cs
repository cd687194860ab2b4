/*
 * Settings data for a list widget: provider, render and layout strategy configurations, the list
 * key and the variant shown for an empty list. AbstractListWidgetConfiguration.OnInitialise copies
 * these into the live configuration.
 */
using Ace.Collections.Strategies;
using Ace.Collections.Widget.Strategies;
using Ace.Widgets.Configuration;

namespace Ace.Collections.Widget
{
    public class ListWidgetConfigurationModel : WidgetConfigurationModel
    {
        [ScriptName(PreserveCase = true)]
        public IListProviderConfiguration ListProviderConfiguration;

        [ScriptName(PreserveCase = true)]
        public IListRenderStrategyConfiguration ListRenderStrategyConfiguration;

        [ScriptName(PreserveCase = true)]
        public IListLayoutUpdateStrategyConfiguration ListLayoutUpdateStrategyConfiguration;

        /// <summary>
        /// Optional; a null here leaves any key already held by the configuration untouched.
        /// </summary>
        [ScriptName(PreserveCase = true)]
        public object ListKey;

        [ScriptName(PreserveCase = true)]
        public string EmptyWidgetVariantType;

        [ScriptName(PreserveCase = true)]
        public string EmptyWidgetVariantName;
    }
}

/*
 * Adds a context property name and a nullable ScopeEnum ContextScope to the list widget settings.
 */
using Ace.Core;

namespace Ace.Collections.Widget
{
    public class ContextAwareListWidgetConfigurationModel : ListWidgetConfigurationModel
    {
        [ScriptName(PreserveCase = true)]
        public string ContextPropertyOfInterest;

        [ScriptName(PreserveCase = true)]
        public ScopeEnum? ContextScope;

    }
}

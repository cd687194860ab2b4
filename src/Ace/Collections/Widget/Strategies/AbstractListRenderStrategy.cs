/*
 * Base for render strategies. Configure stores the configuration that subclasses read through
 * Configuration, and it stays null until Configure is called; subclasses supply RenderList and
 * Dispose.
 */
using System.Collections.Generic;

namespace Ace.Collections.Widget.Strategies
{
    public abstract class AbstractListRenderStrategy : IConfigurableListRenderStrategy
    {
        private IListRenderStrategyConfiguration _configuration;

        protected IListRenderStrategyConfiguration Configuration
        {
            get { return _configuration; }
        }

        public void Configure(IListRenderStrategyConfiguration configuration)
        {
            _configuration = configuration;
        }

        public abstract void RenderList(List<ListWidgetModel> listItems, string parentName);

        public abstract void Dispose();
    }
}

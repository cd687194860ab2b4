/*
 * Decides whether the list layout needs updating and supplies the data passed to the presenter.
 */
using System;

namespace Ace.Collections.Widget.Strategies
{
    public interface IListLayoutUpdateStrategy : IDisposable
    {
        void Configure(IListLayoutUpdateStrategyConfiguration configuration, string widgetId);
        bool ShouldUpdateLayout();
        object GetLayoutData();
    }
}

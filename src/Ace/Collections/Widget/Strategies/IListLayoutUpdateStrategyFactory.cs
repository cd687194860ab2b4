/*
 * Builds a layout-update strategy configured for one widget id.
 */
namespace Ace.Collections.Widget.Strategies
{
    public interface IListLayoutUpdateStrategyFactory
    {
        IListLayoutUpdateStrategy Build(IListLayoutUpdateStrategyConfiguration configuration, string widgetId);
    }
}

/*
 * Service alias of a layout strategy and the notification that triggers layout updates.
 */
namespace Ace.Collections.Widget.Strategies
{
    public interface IListLayoutUpdateStrategyConfiguration
    {
        string StrategyName { get; }
        string UpdateLayoutNotification { get; }
    }
}

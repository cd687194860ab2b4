/*
 * Service alias under which ListRenderStrategyFactory looks up the render strategy.
 */
namespace Ace.Collections.Widget.Strategies
{
    public interface IListRenderStrategyConfiguration
    {
        string StrategyName { get; }
    }
}

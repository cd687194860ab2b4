/*
 * Builds a render strategy ready for use from its configuration.
 */
namespace Ace.Collections.Widget.Strategies
{
    public interface IListRenderStrategyFactory
    {
        IListRenderStrategy Build(IListRenderStrategyConfiguration renderStrategyConfiguration);
    }
}

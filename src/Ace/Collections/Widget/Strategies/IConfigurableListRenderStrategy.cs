/*
 * A disposable render strategy that receives its configuration through Configure.
 */
using System;

namespace Ace.Collections.Widget.Strategies
{
    public interface IConfigurableListRenderStrategy : IListRenderStrategy, IDisposable
    {
        void Configure(IListRenderStrategyConfiguration configuration);
    }
}

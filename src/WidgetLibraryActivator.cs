/*
 * Registers the three factory interfaces against their implementations as singletons. Each factory
 * keeps only an IServiceProvider, so one shared instance holds no per-widget state.
 */
using Microsoft.Extensions.DependencyInjection;
using Ace;
using Ace.Collections.Strategies;
using Ace.Collections.Widget.Strategies;

internal class WidgetLibraryActivator : AbstractLibraryActivator
{
    protected override void BeforeInitialise(IServiceCollection containerRegister)
    {
        containerRegister.AddSingleton(typeof(IListRenderStrategyFactory), typeof(ListRenderStrategyFactory));
        containerRegister.AddSingleton(typeof(IListProviderFactory), typeof(ListProviderFactory));
        containerRegister.AddSingleton(typeof(IListLayoutUpdateStrategyFactory), typeof(ListLayoutUpdateStrategyFactory));
    }
}

/*
 * Sets up the library in the host's container. InitialiseLibrary first registers
 * ListWidgetMediator under a string alias, then runs WidgetLibraryActivator on the same container,
 * which registers the factories that the mediator's constructor takes.
 */
using Ace;
using Ace.ActionsIntents;
using Ace.Collections.Strategies;
using Ace.Collections.Widget;
using Ace.Collections.Widget.Strategies;
using Ace.Container;
using Ace.Core;
using Ace.Library.Build.CompilerServices.Attributes;
using Ace.Library.Build.CompilerServices.Attributes.Manifest;
using Ace.Libraries;
using Ace.Manifests;
using Microsoft.Extensions.DependencyInjection;

internal class LibraryInitialiser
{
    [RegisterLibraryInitialiser]
    public static void InitialiseLibrary(ILibraryContext context)
    {
        ContainerRegistration.RegisterMediator(context.CoreContext.Container);

        ILibraryActivator libraryActivator = new WidgetLibraryActivator();
        libraryActivator.SetContainer(context.CoreContext.Container);
        libraryActivator.Initialise();
    }
}

internal static class ContainerRegistration
{
    internal static void RegisterMediator(IServiceCollection serviceCollection)
    {
        // Uses the transient lifetime; the alias is the same string
        // AbstractListWidgetConfiguration sets as mediatorType.
        serviceCollection.AddAliasedWithLifetime(typeof(ListWidgetMediator), typeof(ListWidgetMediator), StringTable.GetStringEntry0(), LifetimeScopeEnum.Transient);
    }
}

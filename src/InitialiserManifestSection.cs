/*
 * Supplies the manifest's initialiser section as a delegate to
 * LibraryInitialiser.InitialiseLibrary.
 */
using Ace.Library.Build.CompilerServices.Attributes.Manifest;
using Ace.Libraries;
using System;

internal static class InitialiserManifestSection
{
    [ManifestSectionBuilder("Initialiser")]
    internal static Action<ILibraryContext> CreateInitialiserAction()
    {
        return LibraryInitialiser.InitialiseLibrary;
    }
}

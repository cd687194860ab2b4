/*
 * Supplies the manifest's action-services section, always a new, empty list of action
 * configurations.
 */
using Ace.ActionsIntents.Actions;
using Ace.Library.Build.CompilerServices.Attributes.Manifest;
using System.Collections.Generic;

internal static class ActionServicesManifestSection
{
    [ManifestSectionBuilder("ActionServices")]
    internal static object CreateActionConfigurations()
    {
        return new List<ActionConfiguration>();
    }
}

/*
 * Builds the manifest dictionary from this assembly's name, version and exported types. The
 * constructor fills the fixed entries, and Build adds the initialiser and action-services
 * sections. Build returns that same dictionary, so calling it twice yields one instance with those
 * two entries overwritten.
 */
using System.Collections.Generic;
using Ace.Library.Build.CompilerServices;
using Ace.Library.Build.CompilerServices.Attributes;

namespace Ace
{
    /// <summary>
    /// The library's start: the host calls GetManifest to read this library's manifest.
    /// </summary>
    public static class Program
    {
        public static Dictionary<string, object> GetManifest()
        {
            var assembly = typeof(Program).Assembly;
            return new ManifestBuilder(assembly.GetName().Name, assembly.GetName().Version.ToString(), assembly.GetExportedTypes()).Build();
        }
    }

    internal class ManifestBuilder
    {
        private readonly Dictionary<string, object> _manifest;

        public ManifestBuilder(string name, string version, object exports)
        {
            _manifest = new Dictionary<string, object>();

            _manifest[StringTable.GetStringEntry1()] = StringTable.GetStringEntry2();

            _manifest[StringTable.GetStringEntry3()] = new Ace.Manifests.LibraryManifestLibraryProperties(name, version);

            _manifest[StringTable.GetStringEntry4()] = exports;
        }

        [ScriptName(PreserveCase = true)]
        public Dictionary<string, object> Build()
        {
            // Stores a delegate to LibraryInitialiser.InitialiseLibrary, not its result, so
            // nothing is initialised while the manifest is built.
            _manifest[StringTable.GetStringEntry5()] = InitialiserManifestSection.CreateInitialiserAction();

            _manifest[StringTable.GetStringEntry6()] = ActionServicesManifestSection.CreateActionConfigurations();

            return _manifest;
        }
    }
}

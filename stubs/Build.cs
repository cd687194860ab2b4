// Stands in for the host widget framework: the attributes its build tools read, and the manifest
// types that the host reads. Nothing here reads the attributes' arguments.

namespace System.Runtime.CompilerServices
{
    public class ScriptImportAttribute : Attribute
    {}
}

namespace Ace
{
    public class ScriptNameAttribute : System.Attribute
    {
        public bool PreserveCase { get; set; }
    }
}

namespace Ace.Library.Build.CompilerServices.Attributes
{
    public class RegisterTypeAttribute : System.Attribute
    {
        public RegisterTypeAttribute(string typeName)
        {}
    }

    public class RegisterLibraryInitialiserAttribute : System.Attribute
    {}
}

namespace Ace.Library.Build.CompilerServices.Attributes.Manifest
{
    public class ManifestSectionBuilderAttribute : System.Attribute
    {
        public ManifestSectionBuilderAttribute(string sectionName)
        {}
    }
}

namespace Ace.ActionsIntents.Actions
{
    public class ActionConfiguration
    {}
}

namespace Ace.Manifests
{
    public class LibraryManifestLibraryProperties
    {
        public LibraryManifestLibraryProperties(string name, string version)
        {
            Name = name;
            Version = version;
        }

        public string Name { get; }

        public string Version { get; }
    }
}

/*
 * Declares empty Preserve classes in two namespaces, one marked ScriptImport.
 */
namespace Ace.Collections
{
    public class Preserve
    {}
}

namespace Ace.Collections.Ace.Collections
{
    [System.Runtime.CompilerServices.ScriptImport]
    public class Preserve
    {}
}

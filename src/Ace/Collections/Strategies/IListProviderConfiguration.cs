/*
 * Names the list provider, whose TypeName ListProviderFactory resolves as a service alias.
 */
namespace Ace.Collections.Strategies
{
    public interface IListProviderConfiguration
    {
        string TypeName { get; }
    }
}

/*
 * A list configuration whose ListKey the mediator takes from the named context property.
 */
namespace Ace.Collections.Widget
{
    public interface IContextAwareListWidgetConfiguration : IListWidgetConfiguration
    {
        string ContextPropertyOfInterest { get; }
    }
}

/*
 * Immutable pairing of one item key with the container key derived from its text; the mediator
 * builds one per key.
 */
namespace Ace.Collections.Widget
{
    public class ListWidgetModel
    {
        private readonly object _identifier;
        private readonly string _containerKey;

        public object Identifier
        {
            get { return _identifier; }
        }

        public string ContainerKey
        {
            get { return _containerKey; }
        }

        public ListWidgetModel(object identifier, string containerKey)
        {
            _identifier = identifier;
            _containerKey = containerKey;
        }
    }
}

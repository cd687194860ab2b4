namespace Ace.Collections.Strategies
{
    public interface IListProvider
    {
        /// <summary>
        /// May return null; the mediator treats null as an empty list.
        /// </summary>
        object[] GetListItemKeys(object key);
        /// <summary>
        /// Notification whose body must equal the key for a re-render.
        /// </summary>
        string UpdateNotification { get; }
    }
}

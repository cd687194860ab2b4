/*
 * View operations the mediator drives: an empty-state container, the items and layout data.
 */
namespace Ace.Collections.Widget
{
    public interface IListWidgetPresenter
    {
        void CreateEmptyWidgetContainer(string containerKey);
        void SetItems(ListWidgetModel[] items);
        void UpdateLayout(object layoutData);
    }
}

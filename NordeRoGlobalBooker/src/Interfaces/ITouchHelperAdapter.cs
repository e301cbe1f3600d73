/*
 * Adapter callbacks for dismissing items by position and undoing dismissals.
 */
namespace NordeRo.GlobalBooker.Interfaces
{
    public interface ITouchHelperAdapter
    {
        void OnItemDismiss(int position);
        void OnItemUndo(int position);
        void UndoItems();
    }
}

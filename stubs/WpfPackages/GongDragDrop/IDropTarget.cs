// Stand-in for gong-wpf-dragdrop (GongSolutions.Wpf.DragDrop.IDropTarget): the drop handler that the view models
// implement; the library calls DragOver while an item is dragged over a target and Drop when it is let go.
namespace GongSolutions.Wpf.DragDrop
{
    public interface IDropTarget
    {
        void DragOver(IDropInfo dropInfo);

        void Drop(IDropInfo dropInfo);
    }
}

// Stand-in for gong-wpf-dragdrop (GongSolutions.Wpf.DragDrop.Utilities.ItemsControlExtensions): clears the selection
// of a list control, whichever kind of selector it is.
using System.Windows.Controls;
using System.Windows.Controls.Primitives;

namespace GongSolutions.Wpf.DragDrop.Utilities
{
    public static class ItemsControlExtensions
    {
        public static void ClearSelectedItems(this ItemsControl itemsControl)
        {
            if (itemsControl is MultiSelector multiSelector)
            {
                multiSelector.SelectedItems.Clear();
            }
            else if (itemsControl is ListBox listBox && listBox.SelectionMode != SelectionMode.Single)
            {
                listBox.SelectedItems.Clear();
            }
            else if (itemsControl is Selector selector)
            {
                selector.SelectedItem = null;
            }
        }
    }
}

// Stand-in for gong-wpf-dragdrop (GongSolutions.Wpf.DragDrop.IDropInfo): what the library tells a drop handler about
// the drop, and the effect and adorner that the handler sets.
using System;
using System.Collections;
using System.Windows;

namespace GongSolutions.Wpf.DragDrop
{
    public interface IDropInfo
    {
        object Data { get; }

        IDragInfo DragInfo { get; }

        UIElement VisualTarget { get; }

        object TargetItem { get; }

        IEnumerable TargetCollection { get; }

        int InsertIndex { get; }

        DragDropEffects Effects { get; set; }

        Type DropTargetAdorner { get; set; }
    }
}

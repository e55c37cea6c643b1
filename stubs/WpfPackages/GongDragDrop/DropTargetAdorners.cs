// Stand-in for gong-wpf-dragdrop (GongSolutions.Wpf.DragDrop.DropTargetAdorners): the adorners a drop handler picks
// for its target, an insertion line or a highlight; the stand-in draws neither.
using System;

namespace GongSolutions.Wpf.DragDrop
{
    public static class DropTargetAdorners
    {
        public static Type Insert { get; } = typeof(InsertAdorner);

        public static Type Highlight { get; } = typeof(HighlightAdorner);

        private sealed class InsertAdorner
        {
        }

        private sealed class HighlightAdorner
        {
        }
    }
}

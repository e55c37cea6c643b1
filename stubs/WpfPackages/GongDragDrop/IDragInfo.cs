// Stand-in for gong-wpf-dragdrop (GongSolutions.Wpf.DragDrop.IDragInfo): where a dragged item came from.
using System.Collections;

namespace GongSolutions.Wpf.DragDrop
{
    public interface IDragInfo
    {
        IEnumerable SourceCollection { get; }
    }
}

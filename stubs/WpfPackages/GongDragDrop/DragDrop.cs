// Stand-in for gong-wpf-dragdrop (GongSolutions.Wpf.DragDrop.DragDrop and its DefaultDropHandler): the default drop
// moves the dropped items from their source list into the target list at the insert index.
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Windows;

namespace GongSolutions.Wpf.DragDrop
{
    public static class DragDrop
    {
        public static IDropTarget DefaultDropHandler { get; } = new DefaultDropHandler();
    }

    public class DefaultDropHandler : IDropTarget
    {
        public virtual void DragOver(IDropInfo dropInfo)
        {
            if (dropInfo.Data != null && dropInfo.TargetCollection is IList)
                dropInfo.Effects = dropInfo.TargetCollection == dropInfo.DragInfo?.SourceCollection ? DragDropEffects.Move : DragDropEffects.Copy;
        }

        public virtual void Drop(IDropInfo dropInfo)
        {
            if (dropInfo?.Data == null || dropInfo.TargetCollection is not IList target)
                return;

            var items = dropInfo.Data is IEnumerable many && dropInfo.Data is not string ? many.Cast<object>().ToList() : new List<object> { dropInfo.Data };
            var index = dropInfo.InsertIndex < 0 || dropInfo.InsertIndex > target.Count ? target.Count : dropInfo.InsertIndex;

            // A move takes the items out of their source list first; within one list the insert index shifts with them.
            if (dropInfo.DragInfo?.SourceCollection is IList source && (source == target || dropInfo.Effects.HasFlag(DragDropEffects.Move)))
            {
                foreach (var item in items)
                {
                    var at = source.IndexOf(item);
                    if (at < 0)
                        continue;
                    if (source == target && at < index)
                        index--;
                    source.RemoveAt(at);
                }
            }

            foreach (var item in items)
                target.Insert(index++, item);
        }
    }
}

/*
 * Generic quad tree whose public operations all forward to a root node set by a subclass. The node
 * type supplies querying and resource release, and ForEach walks the whole tree.
 */
using System.Collections.Generic;
using System.Drawing;

namespace CropRecordsPCL.TD
{
    public abstract class QuadTree<T> where T : Quad
    {
        /// <summary>
        /// Must be assigned before any public method is called, since each of them dereferences it;
        /// TileTree's constructor assigns it.
        /// </summary>
        protected QuadTreeNode<T> Root { get; set; }

        public delegate void QTAction(QuadTreeNode<T> obj);

        public void ForEach(QTAction action)
        {
            Root.ForEach(action);
        }

        public List<QuadTreeNode<T>> QueryQuads(PointF viewCenter, int depth, float queryWidth, bool renderSubLevels = true)
        {
            return Root.QueryQuads(viewCenter, depth, queryWidth, renderSubLevels);
        }

        public void ReleaseUnusedResources()
        {
            Root.ReleaseUnusedResources();
        }

        public void ReleaseResources()
        {
            Root.ReleaseResources();
        }
    }

    public abstract class QuadTreeNode<T> where T : Quad
    {
        public QuadTreeNode(T value)
        {
            Value = value;
        }

        public T Value { get; set; }
        /// <summary>
        /// Capacity 4 matches the four child quadrants a subclass adds.
        /// </summary>
        protected List<QuadTreeNode<T>> SubNodes = new List<QuadTreeNode<T>>(4);

        /// <summary>
        /// Pre-order, depth-first walk: the action runs on this node before it runs on any child.
        /// </summary>
        public void ForEach(QuadTree<T>.QTAction action)
        {
            action(this	);

            foreach (QuadTreeNode<T> t in SubNodes)
                t.ForEach(action);
        }

        public abstract List<QuadTreeNode<T>> QueryQuads(PointF viewCenter, int depth, float queryWidth, bool renderSubLevels = true);

        public abstract void ReleaseUnusedResources();

        public abstract void ReleaseResources();
    }
}

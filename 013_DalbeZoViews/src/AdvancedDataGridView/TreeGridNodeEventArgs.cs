namespace AdvancedDataGridView
{
    /// <summary>
    /// Data for events raised after a change; unlike the -ing events these cannot be cancelled.
    /// </summary>
    public class TreeGridNodeEventBase
    {
        private TreeGridNode _node;

        public TreeGridNodeEventBase(TreeGridNode node)
        {
            _node = node;
        }

        public TreeGridNode Node
        {
            get
            {
                return _node;
            }
        }
    }

    /// <summary>
    /// A handler can set Cancel to stop the collapse; the node is fixed when the args are made.
    /// </summary>
    public class CollapsingEventArgs : System.ComponentModel.CancelEventArgs
    {
        private TreeGridNode _node;

        /// <summary>
        /// This constructor leaves the node null; only the public one sets it.
        /// </summary>
        private CollapsingEventArgs()
        {
            //This should never happen
            //as we don't expose this class constructor in the designer
            //and we don't fire this event from the ctrl
        }

        public CollapsingEventArgs(TreeGridNode node)
        {
            _node = node;
        }

        public TreeGridNode Node
        {
            get
            {
                return _node;
            }
        }
    }

    public class CollapsedEventArgs : TreeGridNodeEventBase
    {
        public CollapsedEventArgs(TreeGridNode node) : base(node)
        {
        }
    }

    /// <summary>
    /// A handler can set Cancel to stop the expand; the node is fixed when the args are made.
    /// </summary>
    public class ExpandingEventArgs : System.ComponentModel.CancelEventArgs
    {
        private TreeGridNode _node;

        /// <summary>
        /// This constructor leaves the node null; only the public one sets it.
        /// </summary>
        private ExpandingEventArgs()
        {
            /*This should never happen
            as we don't expose this class constructor in the designer
            and we don't fire this event from the ctrl
            */
        }

        public ExpandingEventArgs(TreeGridNode node)
        {
            _node = node;
        }

        public TreeGridNode Node
        {
            get
            {
                return _node;
            }
        }
    }

    public class ExpandedEventArgs : TreeGridNodeEventBase
    {
        public ExpandedEventArgs(TreeGridNode node) : base(node)
        {
        }
    }
}

/*
 * Base class for the row controls a RepeaterContent shows. Subclasses name the item type they
 * display and fill themselves in SetRepeatableObject. They call RaiseClickedEvent or
 * SelectionChanged to send events up through the content to the Repeater.
 */
using System.ComponentModel;
using System.Windows.Forms;

namespace CropRecordsRepeater
{
    public class RepeaterRow : UserControl
    {
        private IRepeatableObject _repeatableObject;
        /// <summary>
        /// Assigned by RepeaterContent when the row is created; lower values are reused first.
        /// </summary>
        private long _SortOrder;

        /// <summary>
        /// Gets or sets the sort order for this repeater row
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        [Description("Gets or sets the sort order for this repeater row")]
        [DefaultValue(0L)]
        public long SortOrder
        {
            get
            {
                return _SortOrder;
            }
            set
            {
                _SortOrder = value;
            }
        }

        /// <summary>
        /// Gets or sets the repeatable object associated with this row
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [Description("Gets or sets the repeatable object associated with this row")]
        public IRepeatableObject RepeatableObject
        {
            get
            {
                return _repeatableObject;
            }
            set
            {
                _repeatableObject = value;
            }
        }

        /// <summary>
        /// Must equal the full name of an item's UserControlType for this row to be reused for that
        /// item; the empty base value matches no type.
        /// </summary>
        public virtual string UserControlTypeName
        {
            get
            {
                return "";
            }
        }

        /// <summary>
        /// Called on each redraw before the row is shown; the base version does nothing and does
        /// not set RepeatableObject.
        /// </summary>
        public virtual void SetRepeatableObject(IRepeatableObject repeatableObject)
        {

        }


        /// <summary>
        /// Unlike the other forwarding methods, this cast requires the parent to be a
        /// RepeaterContent.
        /// </summary>
        protected override void OnMouseWheel(MouseEventArgs e)
        {
            base.OnMouseWheel(e);

            ((RepeaterContent)Parent).doMouseWheel(e);
        }

        public void RaiseClickedEvent(string arg)
        {
            if (Parent is RepeaterContent repeatercontent)
            {
                repeatercontent.RaiseRowButtonPressedEvent(_repeatableObject, arg);
            }
        }

        protected void SelectionChanged()
        {
            if (Parent is RepeaterContent repeatercontent)
            {
                repeatercontent.RaiseSelectedItemsChangedEvent();
            }
        }

    }
}

/*
 * Draws the visible slice of a binding list by stacking row controls from the item at TopRow
 * downward until the control's height is filled. Row controls are pooled: each redraw hides every
 * shown row and returns it to a pool, then reuses a pooled row of the matching type before asking
 * an item for a new one. The number of child controls therefore grows only to what the screen has
 * needed. BindingList, TopRow, Reload, SelectAll and SelectNone each trigger a redraw, and
 * HScrollPercent does so when its value changes; wheel, click and selection signals are passed up
 * to a parent Repeater.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

namespace CropRecordsRepeater
{
    public class RepeaterContent : UserControl
    {
        private int _CurrentTop;
        private int _TopRow;
        private int _CurrentLeft;
        private int _MaxWidth = 100;
        /// <summary>
        /// Hidden rows waiting for reuse; selectedcontrols holds the rows placed by the latest
        /// redraw.
        /// </summary>
        private List<RepeaterRow> availablecontrols = new List<RepeaterRow>();
        private List<RepeaterRow> selectedcontrols = new List<RepeaterRow>();
        /// <summary>
        /// Increases by one for each row created, so a lower SortOrder marks an older row, and
        /// reuse picks the lowest.
        /// </summary>
        private long _CurrentSortOrder;
        private int _HScrollPercent;
        private BindingList<IRepeatableObject> _BindingList;
        private IContainer components;

        /// <summary>
        /// Gets or sets the horizontal scroll percentage
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        [Description("Gets or sets the horizontal scroll percentage")]
        [DefaultValue(0)]
        public int HScrollPercent
        {
            get
            {
                return _HScrollPercent;
            }
            set
            {
                if (value != _HScrollPercent)
                {
                    _HScrollPercent = value;
                    ReDrawRows();
                }
            }
        }

        /// <summary>
        /// Gets or sets the top row index for scrolling
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        [Description("Gets or sets the top row index for scrolling")]
        [DefaultValue(0)]
        public int TopRow
        {
            get
            {
                return _TopRow;
            }
            set
            {
                _TopRow = value;
                ReDrawRows();
            }
        }

        /// <summary>
        /// Gets or sets the binding list of repeatable objects
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [Description("Gets or sets the binding list of repeatable objects")]
        public BindingList<IRepeatableObject> BindingList
        {
            get
            {
                return _BindingList;
            }
            set
            {
                _BindingList = value;
                SetDataSource();
            }
        }

        internal RepeaterContent()
        {
            InitializeComponent();

            // Double buffering reduces flicker when every row is moved on each redraw.
            DoubleBuffered = true;
        }

        private void SetDataSource()
        {
            ReDrawRows();
        }

        public void Reload()
        {
            ReDrawRows();
        }

        #region Methods

        private void ReDrawRows()
        {
            _CurrentTop = 0;
            SuspendLayout();

            _MaxWidth = 10;
            int screenwidth = this.Width;

            // Every row from the last redraw is hidden and pooled first, so the loop below chooses
            // from all existing rows.
            foreach (RepeaterRow rc in selectedcontrols)
            {
                rc.Visible = false;
                availablecontrols.Add(rc);
            }

            selectedcontrols.Clear();

            if (_BindingList != null)
            {
                int i = 0;

                foreach (IRepeatableObject obj in _BindingList)
                {
                    // Items before TopRow are counted but not drawn; with TopRow 3 the fourth item
                    // is placed at the top.
                    if (i >= _TopRow)
                    {
                        Type t = obj.UserControlType;

                        RepeaterRow rc = null;

                        // A pooled row fits an item when its UserControlTypeName equals the full
                        // name of the item's UserControlType; a base RepeaterRow reports an empty
                        // name and so matches no item.
                        List<RepeaterRow> existingcontrollist = availablecontrols.Where(r => r.UserControlTypeName == t.FullName).ToList();

                        if (existingcontrollist.Count > 0)
                        {
                            rc = existingcontrollist.OrderBy(r => r.SortOrder).ToList().First();
                        }

                        if (rc != null)
                        {
                            // found an existing control to re-use
                            availablecontrols.Remove(rc);
                            selectedcontrols.Add(rc);
                        }
                        else
                        {
                            // No fitting row is pooled, so the item supplies its own control,
                            // which takes the next sort order and becomes a child of this control.
                            rc = obj.RepeatableUserControl;
                            rc.SortOrder = _CurrentSortOrder;
                            _CurrentSortOrder++;
                            selectedcontrols.Add(rc);
                            Controls.Add(rc);
                        }

                        // find the max width

                        if (rc.Width > _MaxWidth)
                        {
                            _MaxWidth = rc.Width;

                            // The offset is recomputed whenever a row widens the running maximum.
                            // Rows narrower than the control sit at 0; otherwise the percentage is
                            // applied to the overflow. For example, widest row 1019, control width
                            // 719 and HScrollPercent 50 give 0.5 × 300 = 150, so rows start at
                            // Left -150.
                            if (_MaxWidth < screenwidth)
                            {
                                _CurrentLeft = 0;
                            }
                            else
                            {
                                _CurrentLeft = Convert.ToInt32(Convert.ToDouble(_HScrollPercent) / 100.0 * Convert.ToDouble(_MaxWidth - screenwidth));
                            }
                        }

                        // set the values of this control
                        rc.SetRepeatableObject(obj);

                        // position the control on the page
                        rc.Visible = true;
                        rc.Top = _CurrentTop;
                        rc.Left = -1 * _CurrentLeft;
                        _CurrentTop += rc.Height + 2;

                        // Stops once the next top would fall below the control, so at most one row
                        // is partly cut off. With height 439 and rows 100 high, tops are 0, 102,
                        // 204, 306 and 408; after the fifth row _CurrentTop is 510 and the loop
                        // ends.
                        if (_CurrentTop > Height)
                        {
                            break;
                        }
                    }

                    ++i;
                }
            }

            ResumeLayout();
        }

        public void doMouseWheel(MouseEventArgs e)
        {
            // Raises this control's MouseWheel event, which the parent Repeater handles to scroll;
            // rows call this to pass on their own wheel input.
            OnMouseWheel(e);
        }

        public void RaiseRowButtonPressedEvent(IRepeatableObject repeatableObject, string arg)
        {
            // The click goes up only when this control sits directly in a Repeater; otherwise it
            // is dropped.
            if (Parent is Repeater repeater)
            {
                repeater.RaiseRowButtonPressedEvent(repeatableObject, arg);
            }
        }

        public void SelectAll()
        {
            // Marks every item, not only the drawn ones, then redraws so visible rows show the new
            // state.
            foreach (IRepeatableObject obj in _BindingList)
            {
                obj.Selected = true;
            }

            ReDrawRows();
        }

        public void SelectNone()
        {
            foreach (IRepeatableObject obj in _BindingList)
            {
                obj.Selected = false;
            }

            ReDrawRows();
        }

        public void RaiseSelectedItemsChangedEvent()
        {
            if (Parent is Repeater repeater)
            {
                repeater.RaiseSelectedItemsChangedEvent();
            }
        }

        #endregion

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.SuspendLayout();
            // 
            // RepeaterContent
            // 
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.BackColor = Color.Silver;
            this.Name = "RepeaterContent";
            this.Size = new Size(719, 439);
            this.ResumeLayout(false);
        }
    }
}

/*
 * Hosts a RepeaterContent that draws one row control per item of a binding list, with a right-hand
 * vertical scroll bar whose value is the index of the top row and a bottom scroll bar whose value
 * is a horizontal percentage. Setting BindingList sizes the vertical bar to the item count and
 * then pushes the top row to the content. After that, scroll bar and mouse wheel changes flow
 * through ValueChanged into TopRow or HScrollPercent. Row clicks and selection changes travel up
 * from the rows through the content to the events raised here.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

namespace CropRecordsRepeater
{
    public class Repeater : UserControl
    {
        public delegate void RowButtonPressedHandler(IRepeatableObject repeatableObject, string arg);

        public delegate void SelectedItemsChangedHandler();

        /// <summary>
        /// Set while a list is being bound, so scroll bar ValueChanged handlers and selection
        /// notifications are ignored until setup finishes.
        /// </summary>
        private bool _InhibitEvents;
        private BindingList<IRepeatableObject> _BindingList;

        private IContainer components;
        private Panel panelVerticalScrollBar;
        private VScrollBar vScrollBar1;
        private Panel panelHorizontalScrollBar;
        private HScrollBar hScrollBar1;
        private RepeaterContent repeaterContent1;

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
                BindingListChanged();
            }
        }

        private int objectswidth = 100;

        public Repeater()
        {
            InitializeComponent();

            // add in a mousewheel event to each control
            this.repeaterContent1.MouseWheel += new MouseEventHandler(repeaterContent1_MouseWheel);
            // Wheel input over the Repeater itself also scrolls; rows pass their wheel input to
            // the content's OnMouseWheel, which raises the content handler above.
            this.MouseWheel += new MouseEventHandler(Repeater_MouseWheel);
        }

        void Repeater_MouseWheel(object sender, MouseEventArgs e)
        {
            MouseWheelEvent(e);
        }

        private void repeaterContent1_MouseWheel(object sender, MouseEventArgs e)
        {
            MouseWheelEvent(e);
        }

        private void MouseWheelEvent(MouseEventArgs e)
        {
            // Moves one row per wheel event whatever the size of Delta: a notch down (Delta -120)
            // raises Value by one, which through ValueChanged makes the next item the top row. The
            // Minimum and Maximum checks keep Value in range.
            if (e.Delta != 0)
            {
                // scrolling down

                if (e.Delta < 0 && vScrollBar1.Value < vScrollBar1.Maximum)
                {
                    ++vScrollBar1.Value;
                }

                // scrollup

                if (e.Delta > 0 && vScrollBar1.Value > vScrollBar1.Minimum)
                {
                    vScrollBar1.Value--;
                }
            }
        }

        /// <summary>
        /// With N items the bar's range becomes 0 to N-1, and because LargeChange is 1 the thumb
        /// can reach N-1, so the last item can become the top row; an empty or null list hides the
        /// bar.
        /// </summary>
        private void BindingListChanged()
        {
            // Keeps vScrollBar1_ValueChanged from reacting while Value, Minimum and Maximum are
            // rewritten, so the content gets one TopRow assignment at the end rather than one per
            // change.
            _InhibitEvents = true;

            // update the datasource for the screen display control
            repeaterContent1.BindingList = _BindingList;

            GetListItemWidth();

            // setup the vertical scroll bar for the number of items
            if (_BindingList != null)
            {
                if (_BindingList.Count > 0)
                {
                    vScrollBar1.Value = 0;
                    vScrollBar1.Minimum = 0;
                    vScrollBar1.Maximum = _BindingList.Count - 1;
                    panelVerticalScrollBar.Visible = true;
                }
                else
                {
                    vScrollBar1.Value = 0;
                    vScrollBar1.Minimum = 0;
                    vScrollBar1.Maximum = 100;
                    panelVerticalScrollBar.Visible = false;
                }
            }
            else
            {
                vScrollBar1.Value = 0;
                vScrollBar1.Minimum = 0;
                vScrollBar1.Maximum = 100;
                panelVerticalScrollBar.Visible = false;
            }

            // Once setup is done, move the content to the row the scroll bar now shows.
            repeaterContent1.TopRow = vScrollBar1.Value;

            _InhibitEvents = false;
        }

        /// <summary>
        /// Only the first item's row control is measured, and nothing changes for a null or empty
        /// list.
        /// </summary>
        private void GetListItemWidth()
        {
            if (_BindingList != null)
            {
                if (_BindingList.Count > 0)
                {
                    IRepeatableObject obj = _BindingList[0];

                    objectswidth = obj.RepeatableUserControl.Width;
                }
            }
        }

        private void vScrollBar1_ValueChanged(object sender, EventArgs e)
        {
            if (!_InhibitEvents)
            {
                this.repeaterContent1.TopRow = this.vScrollBar1.Value;
            }
        }

        /// <summary>
        /// Gets the list of selected items (read-only)
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [Description("Gets the list of selected items (read-only)")]
        public List<IRepeatableObject> SelectedItems
        {
            get
            {
                // Builds a new list on each call, in binding-list order, of the items whose
                // Selected flag is set.
                return _BindingList.Where(bl => bl.Selected).ToList();
            }
        }

        public event RowButtonPressedHandler RowButtonPressed;

        public void RaiseRowButtonPressedEvent(IRepeatableObject repeatableObject, string arg)
        {
            // Copying the delegate to a local keeps it from becoming null between the check and
            // the call if the last handler unsubscribes.
            RowButtonPressedHandler handler = RowButtonPressed;
            handler?.Invoke(repeatableObject, arg);
        }

        /// <summary>
        /// Select all items in the list
        /// </summary>
        public void SelectAll()
        {
            this.repeaterContent1.SelectAll();
        }

        /// <summary>
        /// Deselect all items in the list
        /// </summary>
        public void SelectNone()
        {
            this.repeaterContent1.SelectNone();
        }

        [Browsable(true)]
        public event SelectedItemsChangedHandler SelectedItemsChanged;


        public void RaiseSelectedItemsChangedEvent()
        {
            // Selection changes raised while a list is being bound are dropped, so handlers only
            // hear of changes after BindingListChanged finishes.
            if (!_InhibitEvents)
            {
                SelectedItemsChangedHandler handler = SelectedItemsChanged;
                handler?.Invoke();
            }
        }

        public void Reload()
        {
            this.repeaterContent1.Reload();
        }

        private void hScrollBar1_ValueChanged(object sender, EventArgs e)
        {
            if (!_InhibitEvents)
            {
                // This bar keeps the default 0 to 100 range and, with LargeChange 1, can reach
                // 100, so its value is passed on directly as a percentage.
                this.repeaterContent1.HScrollPercent = hScrollBar1.Value;
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Docking is laid out from the last added control back to the first, so the right panel
        /// takes the full height, the bottom panel takes the width left over (575), and the content
        /// fills the rest.
        /// </summary>
        private void InitializeComponent()
        {
            this.panelVerticalScrollBar = new Panel();
            this.vScrollBar1 = new VScrollBar();
            this.panelHorizontalScrollBar = new Panel();
            this.hScrollBar1 = new HScrollBar();
            this.panelVerticalScrollBar.SuspendLayout();
            this.panelHorizontalScrollBar.SuspendLayout();
            this.repeaterContent1 = new RepeaterContent();
            this.SuspendLayout();
            // 
            // panelVerticalScrollBar
            // 
            this.panelVerticalScrollBar.Controls.Add(this.vScrollBar1);
            this.panelVerticalScrollBar.Dock = DockStyle.Right;
            this.panelVerticalScrollBar.Location = new Point(575, 0);
            this.panelVerticalScrollBar.Name = "panelVerticalScrollBar";
            this.panelVerticalScrollBar.Size = new Size(24, 425);
            this.panelVerticalScrollBar.TabIndex = 0;
            // 
            // vScrollBar1
            // 
            this.vScrollBar1.Dock = DockStyle.Fill;
            this.vScrollBar1.LargeChange = 1;
            this.vScrollBar1.Location = new Point(0, 0);
            this.vScrollBar1.Name = "vScrollBar1";
            this.vScrollBar1.Size = new Size(24, 425);
            this.vScrollBar1.TabIndex = 0;
            this.vScrollBar1.ValueChanged += new EventHandler(this.vScrollBar1_ValueChanged);
            // 
            // panelHorizontalScrollBar
            // 
            this.panelHorizontalScrollBar.Controls.Add(this.hScrollBar1);
            this.panelHorizontalScrollBar.Dock = DockStyle.Bottom;
            this.panelHorizontalScrollBar.Location = new Point(0, 401);
            this.panelHorizontalScrollBar.Name = "panelHorizontalScrollBar";
            this.panelHorizontalScrollBar.Size = new Size(575, 24);
            this.panelHorizontalScrollBar.TabIndex = 1;
            // 
            // hScrollBar1
            // 
            this.hScrollBar1.Dock = DockStyle.Fill;
            this.hScrollBar1.LargeChange = 1;
            this.hScrollBar1.Location = new Point(0, 0);
            this.hScrollBar1.Name = "hScrollBar1";
            this.hScrollBar1.Size = new Size(575, 24);
            this.hScrollBar1.TabIndex = 0;
            this.hScrollBar1.ValueChanged += new EventHandler(this.hScrollBar1_ValueChanged);
            // 
            // repeaterContent1
            // 
            this.repeaterContent1.BackColor = Color.Silver;
            this.repeaterContent1.BindingList = null;
            this.repeaterContent1.Dock = DockStyle.Fill;
            this.repeaterContent1.Location = new Point(0, 0);
            this.repeaterContent1.Name = "repeaterContent1";
            this.repeaterContent1.Size = new Size(575, 401);
            this.repeaterContent1.TabIndex = 2;
            this.repeaterContent1.TopRow = 0;
            // 
            // Repeater
            // 
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.Controls.Add(this.repeaterContent1);
            this.Controls.Add(this.panelHorizontalScrollBar);
            this.Controls.Add(this.panelVerticalScrollBar);
            this.Name = "Repeater";
            this.Size = new Size(599, 425);
            this.panelVerticalScrollBar.ResumeLayout(false);
            this.panelHorizontalScrollBar.ResumeLayout(false);
            this.ResumeLayout(false);
        }
    }
}

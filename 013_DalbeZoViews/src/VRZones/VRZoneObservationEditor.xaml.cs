/*
 * Code-behind for a user control that lets the user resize an image popup by dragging a thumb.
 * While a drag is in progress the thumb shows a hand cursor. Each drag step adds the mouse
 * movement to the popup's width and height.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Input;
using Xceed.Wpf.Toolkit;

namespace DalbeZo.Views.VRZones
{
    public partial class VRZoneObservationEditor : UserControl
    {
        public VRZoneObservationEditor()
        {
            InitializeComponent();
        }

        /// <summary>
        /// The hand cursor is set on the thumb itself, so it shows only for the length of the drag
        /// and is cleared again in OnDragCompleted.
        /// </summary>
        private void OnDragStarted(object sender, DragStartedEventArgs e)
        {
            ((Thumb)sender).Cursor = Cursors.Hand;
        }

        private void OnDragDelta(object sender, DragDeltaEventArgs e)
        {
            // Each delta is added to the popup's current size. For example, a width of 200 and a
            // horizontal change of -250 gives -50, so neither dimension changes on that step.
            var yadjust = ResizableImagePopup.Height + e.VerticalChange;
            var xadjust = ResizableImagePopup.Width + e.HorizontalChange;
            // Both dimensions must stay non-negative or the whole step is dropped, so width and
            // height always change together.
            if ((xadjust >= 0) && (yadjust >= 0))
            {
                ResizableImagePopup.Width = xadjust;
                ResizableImagePopup.Height = yadjust;
            }
        }

        /// <summary>
        /// Setting the cursor to null removes the local value, so the thumb goes back to the cursor
        /// it inherits.
        /// </summary>
        private void OnDragCompleted(object sender, DragCompletedEventArgs e)
        {
            ((Thumb)sender).Cursor = null;
        }
    }
}

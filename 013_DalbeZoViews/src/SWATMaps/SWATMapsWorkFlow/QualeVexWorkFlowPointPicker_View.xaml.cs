/*
 * Code-behind for a user control that adds keyboard navigation across a list view of text boxes
 * and fills in a default output grid name. Enter or Tab moves focus down within a column, and
 * Shift reverses it to up. Each text box's Tag holds its column index. At the last or first row,
 * focus wraps to the far end of the column and shifts one column over. When the mouse leaves the
 * grid area, an empty save-path box gets a name derived from the zone map path.
 */
using CropRecordsWPF;
using GongSolutions.Wpf.DragDrop;
using DalbeZo.Views.FieldFileSelector;
using System.Windows;
using System.Windows.Controls;

namespace DalbeZo.Views.SWATMaps.SWATMapsWorkFlow
{
    /// <summary>
    /// Interaction logic for QualeVexWorkFlowPointPicker_View.xaml
    /// </summary>
    public partial class QualeVexWorkFlowPointPicker_View : UserControl
    {
        public QualeVexWorkFlowPointPicker_View()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Only events whose original source is a TextBox are handled. Its Tag must hold a boxed
        /// int, or the cast on the next lines throws.
        /// </summary>
        private void ListView_PreviewKeyDown(object sender, System.Windows.Input.KeyEventArgs e)
        {
            if (e.Key == System.Windows.Input.Key.Enter || e.Key == System.Windows.Input.Key.Tab)
            {
                System.Windows.UIElement? elem = e.OriginalSource as System.Windows.UIElement;
                if (elem != null)
                {
                    System.Windows.Controls.TextBox? tb = elem as System.Windows.Controls.TextBox;
                    if (tb != null)
                    {
                        int indexColumn = (int)tb.Tag;

                        var direction = ((System.Windows.Input.Keyboard.Modifiers & System.Windows.Input.ModifierKeys.Shift) == System.Windows.Input.ModifierKeys.Shift) ? System.Windows.Input.FocusNavigationDirection.Up : System.Windows.Input.FocusNavigationDirection.Down;

                        // MoveFocus returns false when no focusable element lies in that
                        // direction, which is how reaching the first or last row is detected.
                        var result = elem.MoveFocus(new System.Windows.Input.TraversalRequest(direction));

                        if (result)
                        {
                            // Focus then steps forward from the newly focused element by the
                            // column index, so it stays in the same column on the new row.
                            MoveToColumn(e, indexColumn);
                        }
                        else if (direction == System.Windows.Input.FocusNavigationDirection.Down)
                        {
                            // Moving down failed, so focus is at the last row. It climbs up until
                            // it can go no further, then moves to the next column. For example,
                            // Enter in column 2 of the last row lands on column 3 of the top row.
                            while (elem.MoveFocus(new System.Windows.Input.TraversalRequest(System.Windows.Input.FocusNavigationDirection.Up)))
                            {
                                elem = (System.Windows.UIElement)System.Windows.Input.Keyboard.FocusedElement;
                            }
                            MoveToColumn(e, indexColumn + 1);
                        }
                        else
                        {
                            // Mirror case for Shift: focus runs down to the last row and then
                            // moves back one column, so column 2 goes to column 1.
                            while (elem.MoveFocus(new System.Windows.Input.TraversalRequest(System.Windows.Input.FocusNavigationDirection.Down)))
                            {
                                elem = (System.Windows.UIElement)System.Windows.Input.Keyboard.FocusedElement;
                            }

                            MoveToColumn(e, indexColumn - 1);


                        }
                    }
                }
            }
        }

        /// <summary>
        /// Steps focus forward tabIndex times from whichever element is focused now; zero or a
        /// negative count leaves focus in place. Marking the event handled keeps the list view from
        /// also acting on the Enter or Tab key.
        /// </summary>
        private void MoveToColumn(System.Windows.Input.KeyEventArgs e, int tabIndex)
        {
            System.Windows.UIElement ne = (System.Windows.UIElement)System.Windows.Input.Keyboard.FocusedElement;
            for (int i = 0; i < tabIndex; i++)
            {
                ne.MoveFocus(new System.Windows.Input.TraversalRequest(System.Windows.Input.FocusNavigationDirection.Next));
                ne = (System.Windows.UIElement)System.Windows.Input.Keyboard.FocusedElement;
            }
            e.Handled = true;
        }

        private void CircularZoneMapDroppedGrid(object sender, DragEventArgs e)
        {
        }

        /// <summary>
        /// This handler and the mouse-button handler below both only trigger the name generation.
        /// </summary>
        private void GridMouseLeft(object sender, System.Windows.Input.MouseEventArgs e)
        {
            generateGridName();
        }
        private void GridMouseLeft2(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            generateGridName();
        }
        private void generateGridName()
        {
            // Runs only when a real zone map name is present rather than the "Drag/Drop File"
            // placeholder, and the save box is still empty, so a name the user typed is never
            // overwritten. For example, "field.grd" becomes "field.circular.grd"; the match
            // ignores case, so "F.GRD" gives "F.circular.grd".
            if (CircularZoneMap.RelativePath.Text != null && CircularZoneMap.RelativePath.Text != "Drag/Drop File" && (CircularSaveGrid.RelativePath.Text == ""))
            {
                string sample = CircularZoneMap.RelativePath.Text.Replace(".grd", ".circular.grd", StringComparison.OrdinalIgnoreCase);
                CircularSaveGrid.RelativePath.Text = sample;
            }
        }
    }
}

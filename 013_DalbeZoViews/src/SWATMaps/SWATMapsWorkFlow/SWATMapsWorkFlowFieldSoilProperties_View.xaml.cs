using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace DalbeZo.Views.SWATMaps.SWATMapsWorkFlow;

/// <summary>
/// Interaction logic for SWATMapsWorkFlowFieldSoilProperties_View.xaml
/// </summary>

public partial class SWATMapsWorkFlowFieldSoilProperties_View : UserControl
{
    public SWATMapsWorkFlowFieldSoilProperties_View() => InitializeComponent();

    private void ListView_PreviewKeyDown(object sender, KeyEventArgs e)
    {
        // Tab / Enter move to the next row (Shift: previous row) and then on
        // to the column stored in the text box's Tag, wrapping around at the
        // first and last rows.
        if (e.Key == Key.Tab || e.Key == Key.Enter)
        {
            // Keys from anything but a TextBox pass through unhandled.
            if (e.OriginalSource is UIElement elem && (elem is TextBox))
            {
                var textBox = elem as TextBox;

                // Tag must hold a boxed int, or this unboxing throws. It is the number of Next
                // moves from the row's first focused element to this cell.
                int index = (int)textBox.Tag;

                // Shift is read from the keyboard state when the key arrives.
                var nextControl = (Keyboard.Modifiers & (ModifierKeys.Shift)) == (ModifierKeys.Shift) ? FocusNavigationDirection.Up : FocusNavigationDirection.Down;

                if (elem.MoveFocus(new TraversalRequest(nextControl))) // go to the neighbouring row
                    MoveToColumn(e, index);
                else if (nextControl == FocusNavigationDirection.Down)
                {
                    // this means that we have moved past the last row,
                    // so we go back up to the first row

                    while (elem.MoveFocus(new TraversalRequest(FocusNavigationDirection.Up)))
                    {
                        // Re-reading the focused element is needed. Otherwise MoveFocus keeps
                        // starting from the old element, always succeeds and the loop never ends.
                        elem = Keyboard.FocusedElement as UIElement; // find the new focused element.
                    }

                    // The column count is shifted by one here. With Tag 2, three Next moves are
                    // made from the first row's landing element.
                    MoveToColumn(e, index + 1);
                }
                else
                {
                    // this means that we have moved up past the first row,
                    // so we will move down until we reach a failure

                    while (elem.MoveFocus(new TraversalRequest(FocusNavigationDirection.Down)) == true)
                    {
                        elem = Keyboard.FocusedElement as UIElement; // find the new focused element.
                    }

                    // With Tag 0 this passes -1, so no Next move is made and focus stays where the
                    // downward walk stopped.
                    MoveToColumn(e, index - 1);
                }
            }
        }
    }

    private void MoveToColumn(KeyEventArgs e, int tabIndex)
    {
        UIElement elem = (UIElement)Keyboard.FocusedElement;

        for (int i = 0; i < tabIndex; i++)
        {
            elem.MoveFocus(new TraversalRequest(FocusNavigationDirection.Next));
            elem = (UIElement)Keyboard.FocusedElement;
        }

        // Marking the key handled stops WPF's own Tab/Enter processing from moving focus again.
        e.Handled = true;
    }

    private void Button_Click(object sender, RoutedEventArgs e)
    {

    }
}

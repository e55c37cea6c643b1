/*
 * Code-behind for a view whose ListView rows hold text boxes; it turns Tab and Enter into vertical
 * moves that keep the current column. Each TextBox must carry its column index as an int in Tag.
 * ListView_PreviewKeyDown moves focus one row up or down, then MoveToColumn steps forward to that
 * column and marks the key handled. Past the last or first row, focus wraps to the other end and
 * the column shifts by one.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace DalbeZo.Views.SWATMaps.SWATMapsWorkFlow;
public partial class QualeVexWorkFlowWeather_View : UserControl
{
    public QualeVexWorkFlowWeather_View()
    {
        InitializeComponent();
    }
    /// <summary>
    /// Both keys move down, and Shift reverses either one. Example: Tab at column 2 of the last row
    /// cannot move down, so focus climbs to the first row and lands in column 3. Shift+Tab in the
    /// first row wraps to the last row, column 1.
    /// </summary>
    private void ListView_PreviewKeyDown(object sender, KeyEventArgs e)
    {
        const Key NextKey = Key.Tab;
        const Key PreviousKey = Key.Enter;

        if ((e.Key == NextKey) || (e.Key == PreviousKey))
        {
            if (e.OriginalSource is UIElement originalElement)
            {
                if (originalElement is TextBox textbox)
                {
                    // The cast throws if Tag does not hold a boxed int.
                    var tabIndex = (int)textbox.Tag;
                    var direction = (Keyboard.Modifiers & ModifierKeys.Shift) == ModifierKeys.Shift ? FocusNavigationDirection.Up : FocusNavigationDirection.Down;

                    if (originalElement.MoveFocus(new TraversalRequest(direction)))
                    {
                        MoveToColumn(e, tabIndex);
                    }
                    else if (direction == FocusNavigationDirection.Down)
                    {
                        while (originalElement.MoveFocus(new TraversalRequest(FocusNavigationDirection.Up)))
                        {
                            originalElement = (UIElement)Keyboard.FocusedElement;
                        }

                        MoveToColumn(e, tabIndex + 1);
                    }
                    else
                    {
                        while (originalElement.MoveFocus(new TraversalRequest(FocusNavigationDirection.Down)))
                        {
                            originalElement = (UIElement)Keyboard.FocusedElement;
                        }

                        MoveToColumn(e, tabIndex - 1);
                    }
                }
            }
        }
    }
    /// <summary>
    /// Assumes the vertical move left focus on the row container, then moves Next tabIndex times,
    /// e.g. three steps for column 3. Setting Handled stops the default Tab or Enter behaviour.
    /// </summary>
    private void MoveToColumn(KeyEventArgs e, int tabIndex)
    {
        var itemContainer = (UIElement)Keyboard.FocusedElement;

        for (int i = 0; (i < tabIndex); i++)
        {
            itemContainer.MoveFocus(new TraversalRequest(FocusNavigationDirection.Next));
            itemContainer = (UIElement)Keyboard.FocusedElement;
        }

        e.Handled = true;
    }
}

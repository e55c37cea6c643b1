/*
 * Code-behind for the hydrology view that turns Enter and Tab inside a list's text boxes into
 * vertical moves. Focus goes down a row, or up with Shift, and then across to the same column.
 * Each TextBox's Tag must hold a boxed int, which MoveToColumn uses as the number of Next moves
 * from wherever the vertical move lands. At the last row, or the first with Shift, focus wraps to
 * the other end of the list and shifts one column right, or left.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace DalbeZo.Views.SWATMaps.SWATMapsWorkFlow
{
    public partial class SWATMapsWorkFlowHydrology_View : UserControl
    {
        public SWATMapsWorkFlowHydrology_View()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Example: Enter in the last row on a box tagged 2 finds no row below, so focus climbs
        /// until MoveFocus fails and then moves Next three times. Keys from controls other than
        /// text boxes are left unhandled and keep their usual behaviour. A Tag that is not an int
        /// makes the cast throw.
        /// </summary>
        private void ListView_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            if (
                e.Key == Key.Enter ||
                e.Key == Key.Tab
                )
            {
                UIElement uiElement = e.OriginalSource as UIElement;
                if (uiElement is not null)
                {
                    TextBox ele1 = uiElement as TextBox;
                    if (ele1 is not null)
                    {
                        int tabIndex = (int)ele1.Tag;

                        FocusNavigationDirection direction;

                        if ((Keyboard.Modifiers & ModifierKeys.Shift) == ModifierKeys.Shift)
                        {
                            direction = FocusNavigationDirection.Up;
                        }
                        else
                        {
                            direction = FocusNavigationDirection.Down;
                        }

                        if (uiElement.MoveFocus(new TraversalRequest(direction)))
                        {
                            MoveToColumn(e, tabIndex);
                        }
                        else
                        {
                            if (direction == FocusNavigationDirection.Down)
                            {
                                // Each successful MoveFocus changes the keyboard focus, so
                                // uiElement is refreshed to keep climbing from the newly focused
                                // element.
                                while (uiElement.MoveFocus(new TraversalRequest(FocusNavigationDirection.Up)))
                                {
                                    uiElement = (UIElement)Keyboard.FocusedElement;
                                }
                                MoveToColumn(e, tabIndex + 1);
                            }
                            else
                            {
                                while (uiElement.MoveFocus(new TraversalRequest(FocusNavigationDirection.Down)))
                                {
                                    uiElement = (UIElement)Keyboard.FocusedElement;
                                }
                                // With Shift at the first row in column 0 the count becomes -1, so
                                // MoveToColumn makes no moves and focus stays in the bottom row.
                                MoveToColumn(e, tabIndex - 1);
                            }
                        }
                    }
                }
            }

            return;
        }
        /// <summary>
        /// Counts Next moves from the currently focused element, then marks the key as handled so
        /// the default Enter or Tab action does not also move focus.
        /// </summary>
        private void MoveToColumn(KeyEventArgs e, int tabIndex)
        {
            UIElement uiElement = (UIElement)Keyboard.FocusedElement;

            for (int i = 0; i < tabIndex; ++i)
            {
                uiElement.MoveFocus(new TraversalRequest(FocusNavigationDirection.Next));
                uiElement = (UIElement)Keyboard.FocusedElement;
            }

            e.Handled = true;

        }

        private void Button_Click(object sender, RoutedEventArgs e)
        {

        }
    }
}

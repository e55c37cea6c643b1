/*
 * Moves keyboard focus between text boxes in a list view so that Enter and Tab walk down a column,
 * and Shift with either key walks up it. The key handler picks the vertical direction, then
 * MoveToColumn steps focus forward from the newly focused element by the column number stored in
 * the text box's Tag. Past the last or first row, focus wraps to the other end and moves one
 * column over.
 */
using CropRecordsCore;
using System.Net.Http;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using UserControl = System.Windows.Controls.UserControl;

namespace DalbeZo.Views.SWATMaps.SWATMapsWorkFlow
{
    public partial class QualeVexWorkFlowTimeSeries_View : UserControl
    {
        public QualeVexWorkFlowTimeSeries_View()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Used to move selection with tab or enter.
        /// </summary>
        private void ListView_PreviewKeyDown(object sender, KeyEventArgs e)
        {


            if (e.Key == Key.Enter || e.Key == Key.Tab)
            {
                var element = e.OriginalSource as UIElement;
                if (element != null)
                {
                    TextBox? tetxbox = element as TextBox;
                    if (tetxbox != null)
                    {
                        // Tag must hold a boxed int giving the column position, or this cast
                        // throws.
                        int tabIndex = (int)tetxbox!.Tag;
                        FocusNavigationDirection ForwardorBack;
                        if ((Keyboard.Modifiers & ModifierKeys.Shift) == ModifierKeys.Shift)
                        {
                            ForwardorBack = FocusNavigationDirection.Up;
                        }
                        else { ForwardorBack = FocusNavigationDirection.Down; }
                        if (element.MoveFocus(new TraversalRequest(ForwardorBack)))
                        {
                            MoveToColumn(e, tabIndex);
                        }
                        else if (ForwardorBack == FocusNavigationDirection.Down)
                        {
                            while (element.MoveFocus(new TraversalRequest(FocusNavigationDirection.Up)))
                            {
                                element = (UIElement)Keyboard.FocusedElement;
                            }
                            MoveToColumn(e, tabIndex + 1);
                        }

                        else
                        {
                            while (element.MoveFocus(new TraversalRequest(FocusNavigationDirection.Down)))
                            {
                                element = (UIElement)Keyboard.FocusedElement;
                            }
                            MoveToColumn(e, tabIndex - 1);                           
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Moves focus forward tabIndex times. Setting Handled stops the key's own Tab or Enter
        /// handling from also running. With tabIndex 0, focus stays where the vertical move left
        /// it.
        /// </summary>
        private void MoveToColumn(KeyEventArgs e, int tabIndex)
        {
            var activeelement = (UIElement)Keyboard.FocusedElement;
            for (int i = 0; i < tabIndex; i++)
            {
                activeelement.MoveFocus(new TraversalRequest(FocusNavigationDirection.Next));
                activeelement = (UIElement)Keyboard.FocusedElement;
            }
            e.Handled = true;
        }
    }
}

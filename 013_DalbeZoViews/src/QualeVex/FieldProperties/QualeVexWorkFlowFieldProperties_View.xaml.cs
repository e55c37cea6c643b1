/*
 * Moves keyboard focus through a grid of text boxes and opens clicked hyperlinks in the system's
 * default handler. Tab or Enter moves focus one row down, or one row up with Shift, and keeps the
 * column given by each text box's Tag. Past the last row, focus wraps to the top row of the next
 * column. Before the first row, it wraps to the bottom row of the previous column.
 */
using System;
using System.Diagnostics;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Navigation;

namespace DalbeZo.Views.QualeVex.FieldProperties
{
    /// <summary>
    /// Interaction logic for QualeVexWorkFlowFieldProperties_View.xaml
    /// </summary>
    public partial class QualeVexWorkFlowFieldProperties_View : System.Windows.Controls.UserControl
    {
        public QualeVexWorkFlowFieldProperties_View()
        {
            InitializeComponent();
        }

        private void ListView_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Tab || e.Key == Key.Enter)
            {
                if (e.OriginalSource is UIElement element)
                {
                    if (element is TextBox textBox)
                    {
                        // Tag must hold a boxed int column index, or this cast throws.
                        int tabIndex = (int)textBox.Tag;
                        var focusDirection = (Keyboard.Modifiers & ModifierKeys.Shift) == ModifierKeys.Shift
                            ? FocusNavigationDirection.Up
                            : FocusNavigationDirection.Down;

                        // On success, focus sits on the adjacent row and MoveToColumn steps it
                        // sideways to the same column.
                        if (element.MoveFocus(new TraversalRequest(focusDirection)))
                        {
                            MoveToColumn(e, tabIndex);
                            return;
                        }

                        if (focusDirection == FocusNavigationDirection.Down)
                        {
                            // Down failed, so this is the last row: climb to the first row, then
                            // land one column further right.
                            while (element.MoveFocus(new TraversalRequest(FocusNavigationDirection.Up)))
                            {
                                element = (UIElement)Keyboard.FocusedElement;
                            }

                            MoveToColumn(e, tabIndex + 1);
                            return;
                        }

                        // Up failed on the first row, so descend to the last row and land one
                        // column left. From column 0 this gives -1, and MoveToColumn then makes no
                        // steps.
                        while (element.MoveFocus(new TraversalRequest(FocusNavigationDirection.Down)))
                        {
                            element = (UIElement)Keyboard.FocusedElement;
                        }
                        MoveToColumn(e, tabIndex - 1);
                    }
                }
            }
        }

        /// <summary>
        /// Starts from the current focus and sends Next tabIndex times, so Tag 2 means two steps.
        /// Marking the key handled stops WPF's own Tab or Enter handling from moving focus again.
        /// </summary>
        private void MoveToColumn(KeyEventArgs e, int tabIndex)
        {
            UIElement elementToFocus = (UIElement)Keyboard.FocusedElement;

            for (int i = 0; i < tabIndex; i++)
            {
                elementToFocus.MoveFocus(new TraversalRequest(FocusNavigationDirection.Next));
                elementToFocus = (UIElement)Keyboard.FocusedElement;
            }
            e.Handled = true;
        }

        private void Hyperlink_RequestNavigate(object sender, RequestNavigateEventArgs e)
        {
            // UseShellExecute true hands the URI to the operating system's default handler instead
            // of trying to run it as a program.
            System.Diagnostics.Process.Start(new ProcessStartInfo(e.Uri.AbsoluteUri)
            {
                UseShellExecute = true
            });
            e.Handled = true;
        }
    }
}

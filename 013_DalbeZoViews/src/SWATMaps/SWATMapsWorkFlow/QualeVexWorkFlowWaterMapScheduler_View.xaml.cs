/*
 * Gives a list of text boxes the same column-wise Enter and Tab focus movement as the time series
 * view, and opens hyperlinks outside the application. Shift reverses the direction. Each text
 * box's Tag gives its column, and MoveToColumn advances focus by that many Next steps from
 * wherever the vertical move landed. Past the last or first row, focus wraps to the opposite end
 * and moves one column right or left.
 */
using CropRecordsCore;
using NLog;
using System.Net.Http;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Navigation;

namespace DalbeZo.Views.SWATMaps.SWATMapsWorkFlow
{
    public partial class QualeVexWorkFlowWaterMapScheduler_View : System.Windows.Controls.UserControl
    {
        public QualeVexWorkFlowWaterMapScheduler_View()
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
                        // The cast requires an int Tag, which is also the number of Next steps
                        // MoveToColumn takes.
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
        /// Rereads the focused element after each step, because MoveFocus changes focus rather than
        /// returning the new element.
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

        /// <summary>
        /// Passes the link's absolute URI to the shell so the system's default handler opens it.
        /// UseShellExecute is needed because a URI is not an executable. Marking the event handled
        /// stops the Hyperlink from also trying to navigate on its own.
        /// </summary>
        private void Hyperlink_RequestNavigate(object sender, RequestNavigateEventArgs e)
        {
            System.Diagnostics.Process.Start(new System.Diagnostics.ProcessStartInfo
            {
                FileName = e.Uri.AbsoluteUri,
                UseShellExecute = true
            });

            e.Handled = true;

        }
    }

}

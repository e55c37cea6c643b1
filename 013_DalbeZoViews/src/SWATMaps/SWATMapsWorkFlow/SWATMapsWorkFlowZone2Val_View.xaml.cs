using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace DalbeZo.Views.SWATMaps.SWATMapsWorkFlow
{
    /// <summary>
    /// Interaction logic for SWATMapsWorkFlowZone2Val_View.xaml
    /// </summary>
    public partial class SWATMapsWorkFlowZone2Val_View : UserControl
    {
        public SWATMapsWorkFlowZone2Val_View()
        {
            InitializeComponent();
        }
        private void ListView_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            // Handling only Tab and Enter key strokes
            if (e.Key == Key.Tab || e.Key == Key.Enter)
            {
                // Find out which element the key has been pressed on
                UIElement currentElement = e.OriginalSource as UIElement;
                if (currentElement != null)
                {
                    // Only a TextBox is handled here
                    var txt = currentElement as TextBox;
                    if (txt != null)
                    {
                        // Here we have a TextBox in focus
                        // so move the focus up or down using MoveFocus method
                        var tabIndex = (int)txt.Tag;
                        var direction = (Keyboard.Modifiers & ModifierKeys.Shift) == ModifierKeys.Shift ? FocusNavigationDirection.Up : FocusNavigationDirection.Down;
                        if (currentElement.MoveFocus(new TraversalRequest(direction)))
                            MoveToColumn(e, tabIndex);
                        else if (direction == FocusNavigationDirection.Down)
                        { // If at the bottom then move up to the top of the next column
                            // Climbs to the top of the column. currentElement is refreshed each
                            // pass because MoveFocus moves from the element it is called on.
                            while (currentElement.MoveFocus(new TraversalRequest(FocusNavigationDirection.Up)))
                            {
                                currentElement = Keyboard.FocusedElement as UIElement;
                            }
                            // The Next count is one more than this box's Tag, so focus lands one
                            // column to the right, e.g. Tag 2 gives three Next steps.
                            MoveToColumn(e, tabIndex + 1);
                        }
                        else
                        { // If at the top then move down to the bottom of the previous column
                            while (currentElement.MoveFocus(new TraversalRequest(FocusNavigationDirection.Down)))
                            {
                                currentElement = Keyboard.FocusedElement as UIElement;
                            }
                            // From the first column this gives -1, so the loop in MoveToColumn
                            // takes no steps and focus stays at the bottom.
                            MoveToColumn(e, tabIndex - 1);
                        }
                    }
                }
            }
        }
        private void MoveToColumn(KeyEventArgs e, int tabIndex)
        {
            UIElement current = Keyboard.FocusedElement as UIElement;
            // Each step re-reads the focused element, because MoveFocus does not move the caller's
            // reference.
            for (var columnIndex = 0; columnIndex < tabIndex; ++columnIndex)
            {
                current.MoveFocus(new TraversalRequest(FocusNavigationDirection.Next));
                current = Keyboard.FocusedElement as UIElement;
            }
            // Marks the key handled so the default Tab or Enter action does not run as well.
            e.Handled = true;
        }
    }
}

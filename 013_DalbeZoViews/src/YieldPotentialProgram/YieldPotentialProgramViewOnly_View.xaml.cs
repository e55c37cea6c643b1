/*
 * Code-behind for the shared view-only control. Its handler opens a button's context menu directly
 * below that button when the button is clicked.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;

namespace DalbeZo.Views.YieldPotentialProgram
{
    public partial class YieldPotentialProgramViewOnly_View : UserControl
    {
        public YieldPotentialProgramViewOnly_View()
        {
            InitializeComponent();
        }

        private void PrintButton_Click(object sender, RoutedEventArgs e)
        {
            // Does nothing unless the sender is a Button that has a ContextMenu.
            if (sender is Button button && button.ContextMenu != null)
            {
                button.ContextMenu.PlacementTarget = button;
                button.ContextMenu.Placement = PlacementMode.Bottom;
                button.ContextMenu.IsOpen = true;
            }
        }
    }
}

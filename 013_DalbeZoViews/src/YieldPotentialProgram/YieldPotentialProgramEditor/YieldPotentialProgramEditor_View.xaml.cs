/*
 * Code-behind for the editor view shared by the yield potential program sections. Besides loading
 * its XAML, it only opens a button's context menu when the print button is clicked.
 */
using System.Windows;
using System.Windows.Controls;

namespace DalbeZo.Views.YieldPotentialProgram.YieldPotentialProgramEditor
{
    /// <summary>
    /// Interaction logic for YieldPotentialProgramEditor_View.xaml
    /// </summary>
    public partial class YieldPotentialProgramEditor_View : UserControl
    {
        public YieldPotentialProgramEditor_View()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Shows the button's own menu directly below it on a normal click. A button without a
        /// ContextMenu does nothing.
        /// </summary>
        private void PrintButton_Click(object sender, RoutedEventArgs e)
        {
            if (sender is Button button)
            {
                if (button.ContextMenu != null)
                {
                    button.ContextMenu.PlacementTarget = button;
                    button.ContextMenu.Placement = System.Windows.Controls.Primitives.PlacementMode.Bottom;
                    button.ContextMenu.IsOpen = true;
                }
            }
        }
    }
}

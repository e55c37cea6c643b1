/*
 * Code-behind for a farm settings menu control. Clicking its button opens the button's own context
 * menu directly below that button.
 */
using System.Windows;
using System.Windows.Controls;

namespace DalbeZo.Views.UserView.CompanySettings
{
    /// <summary>
    /// Interaction logic for FarmSettingsMenu_View.xaml
    /// </summary>
    public partial class FarmSettingsMenu_View : UserControl
    {
        public FarmSettingsMenu_View()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Assumes the sender is a Button that has a ContextMenu. The menu is enabled and anchored
        /// to the button before IsOpen displays it.
        /// </summary>
        private void Button_Click(object sender, RoutedEventArgs e)
        {
            (sender as Button)!.ContextMenu!.IsEnabled = true;
            (sender as Button)!.ContextMenu!.PlacementTarget = (sender as Button);
            (sender as Button)!.ContextMenu!.Placement = System.Windows.Controls.Primitives.PlacementMode.Bottom;
            (sender as Button)!.ContextMenu!.IsOpen = true;
        }
    }
}

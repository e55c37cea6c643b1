/*
 * Code-behind for the farm settings view; besides loading its XAML it only opens and closes the
 * depths help popup from two button clicks.
 */
using System.Windows;
using System.Windows.Controls;

namespace DalbeZo.Views.FarmView.FarmSettings
{
    /// <summary>
    /// Interaction logic for FarmSettings_View.xaml
    /// </summary>
    public partial class FarmSettings_View : UserControl
    {
        public FarmSettings_View()
        {
            InitializeComponent();
        }

        private void DepthsHelpButton_Click(object sender, RoutedEventArgs e)
        {
            // The popup stays open until the close button sets IsOpen back to false.
            this.depthsHelpPopup.IsOpen = true;
        }

        private void DepthsHelpCloseButton_Click(object sender, RoutedEventArgs e)
        {
            this.depthsHelpPopup.IsOpen = false;
        }
    }
}

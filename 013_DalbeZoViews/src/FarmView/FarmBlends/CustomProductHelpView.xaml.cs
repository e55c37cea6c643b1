/*
 * Code-behind for the custom product help view; it only loads the XAML layout.
 */
using System.Windows;
using System.Windows.Controls;

namespace DalbeZo.Views.FarmView.FarmBlends {
    /// <summary>
    /// Interaction logic for CustomProductHelpView.xaml
    /// </summary>
    public partial class CustomProductHelpView : UserControl {
        public CustomProductHelpView() {
            InitializeComponent();
        }
    }
}

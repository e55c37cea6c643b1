/*
 * Code-behind for a custom product row in the farm blends view; it only loads the XAML layout.
 */
using System.Windows;
using System.Windows.Controls;

namespace DalbeZo.Views.FarmView.FarmBlends {
    /// <summary>
    /// Interaction logic for FarmBlends_CustomProduct_Row.xaml
    /// </summary>
    public partial class FarmBlends_CustomProduct_Row : UserControl {
        public FarmBlends_CustomProduct_Row() {
            InitializeComponent();
        }
    }
}

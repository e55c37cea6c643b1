/*
 * Code-behind for a product row user control; its constructor only loads the control's XAML
 * through InitializeComponent.
 */
using System.Windows.Controls;

namespace DalbeZo.Views.EditDropDowns.Products {
    /// <summary>
    /// Interaction logic for AdminProductsView_ProductRow.xaml
    /// </summary>
    public partial class AdminProductsView_ProductRow : UserControl {
        public AdminProductsView_ProductRow() {
            InitializeComponent();
        }
    }
}

/*
 * Code-behind for the selected product panel; the constructor only loads the XAML-defined UI.
 */
#pragma warning disable IDE1006 // Naming Styles

using System.Windows.Controls;

namespace DalbeZo.Views.EditDropDowns.Products
{
    public partial class AdminProductsView_SelectedProductView : UserControl
    {
        public AdminProductsView_SelectedProductView()
        {
            InitializeComponent();
        }
    }

}
#pragma warning restore IDE1006 // Naming Styles

/*
 * Code-behind for one standard-rate row in the selected product panel; construction only loads the
 * XAML layout, and the row's behaviour lives in its view model.
 */
#pragma warning disable IDE1006 // Naming Styles

using System.Windows.Controls;

namespace DalbeZo.Views.EditDropDowns.Products
{
    /// <summary>
    /// Interaction logic for AdminProductsView_SelectedProduct_StandardRate_View.xaml
    /// </summary>
    public partial class AdminProductsView_SelectedProduct_StandardRate_View : UserControl
    {
        public AdminProductsView_SelectedProduct_StandardRate_View()
        {
            InitializeComponent();
        }
    }
}
#pragma warning restore IDE1006 // Naming Styles

/*
 * Code-behind for the product-price row view; it only loads the XAML-defined layout through
 * InitializeComponent.
 */
using System.Windows;
using System.Windows.Controls;

namespace DalbeZo.Views.UserView.CompanyMappingPriceLists
{
    /// <summary>
    /// Interaction logic for CompanyMappingPriceLists_Price_View.xaml
    /// </summary>
    public partial class CompanyMappingPriceLists_Price_View : UserControl
    {
        public CompanyMappingPriceLists_Price_View()
        {
            InitializeComponent();
        }
    }
}

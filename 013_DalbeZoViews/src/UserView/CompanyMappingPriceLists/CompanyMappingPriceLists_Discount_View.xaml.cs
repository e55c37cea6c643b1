/*
 * Code-behind for the discount-band row view; it only loads the XAML-defined layout through
 * InitializeComponent.
 */
using System.Windows;
using System.Windows.Controls;

namespace DalbeZo.Views.UserView.CompanyMappingPriceLists
{
    /// <summary>
    /// Interaction logic for CompanyMappingPriceLists_Discount_View.xaml
    /// </summary>
    public partial class CompanyMappingPriceLists_Discount_View : UserControl
    {
        public CompanyMappingPriceLists_Discount_View()
        {
            InitializeComponent();
        }
    }
}

/*
 * Code-behind for the mapping price list view; it only loads the XAML-defined layout through
 * InitializeComponent.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;

namespace DalbeZo.Views.UserView.CompanyMappingPriceLists
{
    /// <summary>
    /// Interaction logic for CompanyMappingPriceLists_View.xaml
    /// </summary>
    public partial class CompanyMappingPriceLists_View : UserControl
    {
        public CompanyMappingPriceLists_View()
        {
            InitializeComponent();
        }
    }
}

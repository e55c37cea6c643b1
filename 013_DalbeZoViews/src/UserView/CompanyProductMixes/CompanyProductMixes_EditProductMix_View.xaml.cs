/*
 * Code-behind for the product mix editor control; it only loads the XAML, and the editor view
 * model supplies the behavior.
 */
using System.Windows;
using System.Windows.Controls;

namespace DalbeZo.Views.UserView.CompanyProductMixes
{
    /// <summary>
    /// Interaction logic for CompanyProductMixes_EditProductMix_View.xaml
    /// </summary>
    public partial class CompanyProductMixes_EditProductMix_View : UserControl
    {
        public CompanyProductMixes_EditProductMix_View()
        {
            InitializeComponent();
        }
    }
}

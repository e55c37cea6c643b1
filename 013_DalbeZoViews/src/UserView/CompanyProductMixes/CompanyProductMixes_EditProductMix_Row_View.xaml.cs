/*
 * Code-behind for the product row control; it only loads the XAML layout, and the row's behavior
 * lives in its view model.
 */
using System.Windows;
using System.Windows.Controls;
using CropRecordsWPF;
using CropRecordsClientDB;

namespace DalbeZo.Views.UserView.CompanyProductMixes
{
    /// <summary>
    /// Interaction logic for CompanyProductMixes_EditProductMix_Row_View.xaml
    /// </summary>
    public partial class CompanyProductMixes_EditProductMix_Row_View : UserControl
    {
        public CompanyProductMixes_EditProductMix_Row_View()
        {
            InitializeComponent();
        }
    }
}

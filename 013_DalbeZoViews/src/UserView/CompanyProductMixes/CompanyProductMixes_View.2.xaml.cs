/*
 * Code-behind for the company product mixes list control; it only loads the XAML, and
 * CompanyProductMixes_View_ViewModel names it as its view.
 */
using System.Runtime.CompilerServices;
using System.Windows;
using System.Windows.Controls;
using CropRecordsWPF;

namespace DalbeZo.Views.UserView.CompanyProductMixes
{
    /// <summary>
    /// Interaction logic for CompanyProductMixes_View.xaml
    /// </summary>
    public partial class CompanyProductMixes_View : UserControl
    {
        public CompanyProductMixes_View()
        {
            InitializeComponent();
        }
    }
}

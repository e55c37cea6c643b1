/*
 * Code-behind for a user control; its constructor only loads the XAML layout.
 */
using System.Windows.Controls;

namespace DalbeZo.Views.UserView.CompanyProductMixes
{
    public partial class CompanyProductMixes_Crop_View : UserControl
    {
        public CompanyProductMixes_Crop_View()
        {
            InitializeComponent();
        }
    }
}

/*
 * Code-behind for a user control; its constructor only loads the XAML-defined layout through
 * InitializeComponent.
 */
using System.Windows.Controls;

namespace DalbeZo.Views.UserView.CompanyProductMixes
{
    public partial class CompanyProductMixes_AddProductMixPopup_View : UserControl
    {
        public CompanyProductMixes_AddProductMixPopup_View()
        {
            InitializeComponent();
        }

    }
}

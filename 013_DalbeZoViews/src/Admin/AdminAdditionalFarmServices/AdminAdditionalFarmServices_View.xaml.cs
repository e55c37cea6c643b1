/*
 * Code-behind for the additional farm services view, which only loads its XAML.
 */
using System.Windows.Controls;

namespace DalbeZo.Views.Admin.AdminAdditionalFarmServices
{
    public partial class AdminAdditionalFarmServices_View : UserControl
    {
        public AdminAdditionalFarmServices_View()
        {
            InitializeComponent();
        }
    }
}

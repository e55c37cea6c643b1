/*
 * Code-behind for the farm details control. Its constructor only calls InitializeComponent, which
 * builds the control from its XAML markup.
 */
using System.Windows;
using System.Windows.Controls;

namespace DalbeZo.Views.UserView.AdminSystemFarms.AdminFarmDetails
{
    /// <summary>
    /// Interaction logic for AdminFarmDetails_View.xaml
    /// </summary>
    public partial class AdminFarmDetails_View : UserControl
    {
        public AdminFarmDetails_View()
        {
            InitializeComponent();
        }
    }
}

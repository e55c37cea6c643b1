/*
 * Code-behind for a WPF user control. The constructor only builds the control's XAML markup
 * through InitializeComponent and adds no other logic.
 */
using System.Windows;
using System.Windows.Controls;

namespace DalbeZo.Views.UserView.AdminSystemFarms.AdminFarmDetails
{
    /// <summary>
    /// Interaction logic for AdminFarmDetails_Field_View.xaml
    /// </summary>
    public partial class AdminFarmDetails_Field_View : UserControl
    {
        public AdminFarmDetails_Field_View()
        {
            InitializeComponent();
        }
    }
}

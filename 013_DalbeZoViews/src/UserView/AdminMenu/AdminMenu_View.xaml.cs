using System.Windows.Controls;

namespace DalbeZo.Views.UserView.AdminMenu
{
    /// <summary>
    /// Interaction logic for AdminMenu_View.xaml
    /// </summary>
    public partial class AdminMenu_View : UserControl
    {
        /// <summary>
        /// Code-behind only loads the XAML for the admin menu.
        /// </summary>
        public AdminMenu_View()
        {
            InitializeComponent();
        }
    }
}

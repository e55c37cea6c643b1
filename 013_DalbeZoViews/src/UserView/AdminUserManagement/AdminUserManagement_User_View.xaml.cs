/*
 * Code-behind for the admin user detail control; it only loads the XAML and leaves behaviour to
 * the bound view model.
 */
using System.Windows;
using System.Windows.Controls;

namespace DalbeZo.Views.UserView.AdminUserManagement
{
    /// <summary>
    /// Interaction logic for AdminUserManagement_User_View.xaml
    /// </summary>
    public partial class AdminUserManagement_User_View : UserControl
    {
        public AdminUserManagement_User_View()
        {
            InitializeComponent();
        }
    }
}

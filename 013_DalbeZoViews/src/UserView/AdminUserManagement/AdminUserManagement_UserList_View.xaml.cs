/*
 * Code-behind for the admin user list control; it only loads the XAML layout, and all behaviour
 * lives in the bound view model.
 */
using System.Windows;
using System.Windows.Controls;

namespace DalbeZo.Views.UserView.AdminUserManagement
{
    /// <summary>
    /// Interaction logic for AdminUserManagement_UserList_View.xaml
    /// </summary>
    public partial class AdminUserManagement_UserList_View : UserControl
    {
        public AdminUserManagement_UserList_View()
        {
            InitializeComponent();
        }
    }
}

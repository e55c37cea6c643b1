/*
 * Code-behind for the user contact control; it only loads the XAML and leaves behaviour to
 * AdminUserManagement_User_Contact_ViewModel.
 */
using System.Windows;
using System.Windows.Controls;

namespace DalbeZo.Views.UserView.AdminUserManagement
{
    /// <summary>
    /// Interaction logic for AdminUserManagement_User_Contact_View.xaml
    /// </summary>
    public partial class AdminUserManagement_User_Contact_View : UserControl
    {
        public AdminUserManagement_User_Contact_View()
        {
            InitializeComponent();
        }
    }
}

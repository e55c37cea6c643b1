/*
 * Code-behind for the reset-password dialog's content; the constructor loads the layout from its
 * paired XAML file.
 */
using System.Windows;
using System.Windows.Controls;

namespace DalbeZo.Views.UserView.AdminUserManagement
{
    /// <summary>
    /// Interaction logic for AdminUserManagement_ResetPassword_WPF.xaml
    /// </summary>
    public partial class AdminUserManagement_ResetPassword_WPF : UserControl
    {
        public AdminUserManagement_ResetPassword_WPF()
        {
            this.InitializeComponent();
        }
    }
}

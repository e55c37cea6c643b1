/*
 * Code-behind for the control that shows one client device error log; the constructor loads its
 * XAML layout.
 */
using System.Windows;
using System.Windows.Controls;

namespace DalbeZo.Views.UserView.AdminUserManagement
{
    public partial class AdminUserManagement_ClientDeviceErrorLog_WPF : UserControl
    {
        public AdminUserManagement_ClientDeviceErrorLog_WPF()
        {
            this.InitializeComponent();
        }

    }
}

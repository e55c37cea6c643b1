/*
 * Code-behind for the control that lists a device's file sync error logs; the constructor loads
 * its layout from the paired XAML.
 */
using System.Windows;
using System.Windows.Controls;

namespace DalbeZo.Views.UserView.AdminUserManagement
{
    /// <summary>
    /// Interaction logic for AdminUserManagement_ClientDeviceFileSyncErrorLogs_WPF.xaml
    /// </summary>
    public partial class AdminUserManagement_ClientDeviceFileSyncErrorLogs_WPF : UserControl
    {
        public AdminUserManagement_ClientDeviceFileSyncErrorLogs_WPF()
        {
            this.InitializeComponent();
        }
    }
}

/*
 * Code-behind for the WPF control that shows a client device's list of error logs; the constructor
 * loads its layout from the paired XAML.
 */
using System.Windows;
using System.Windows.Controls;

namespace DalbeZo.Views.UserView.AdminUserManagement
{
    /// <summary>
    /// Interaction logic for AdminUserManagement_ClientDeviceErrorLogs_WPF.xaml
    /// </summary>
    public partial class AdminUserManagement_ClientDeviceErrorLogs_WPF : UserControl
    {
        public AdminUserManagement_ClientDeviceErrorLogs_WPF()
        {
            this.InitializeComponent();
        }
    }
}

/*
 * Code-behind for the resizable window content that shows one file sync error log; the constructor
 * loads its layout from the paired XAML.
 */
using System.Windows;
using System.Windows.Controls;

namespace DalbeZo.Views.UserView.AdminUserManagement
{
    /// <summary>
    /// Interaction logic for AdminUserManagement_ClientDeviceFileSyncErrorLog_WPF.xaml
    /// </summary>
    public partial class AdminUserManagement_ClientDeviceFileSyncErrorLog_WPF : UserControl
    {
        public AdminUserManagement_ClientDeviceFileSyncErrorLog_WPF()
        {
            this.InitializeComponent();
        }

    }
}

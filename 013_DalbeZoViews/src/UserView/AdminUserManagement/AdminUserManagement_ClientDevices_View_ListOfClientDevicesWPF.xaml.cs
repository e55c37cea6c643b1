/*
 * Code-behind for the control that displays a user's client device list; the constructor loads its
 * XAML layout.
 */
using System.Windows;
using System.Windows.Controls;

namespace DalbeZo.Views.UserView.AdminUserManagement;

public partial class AdminUserManagement_ClientDevices_View : UserControl
{
    public AdminUserManagement_ClientDevices_View()
    {
        this.InitializeComponent();
    }
}

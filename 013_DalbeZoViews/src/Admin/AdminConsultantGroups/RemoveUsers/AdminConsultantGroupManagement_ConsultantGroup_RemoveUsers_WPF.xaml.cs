/*
 * Code-behind for the remove-users screen; its constructor only loads the XAML-defined layout
 * through InitializeComponent.
 */
using System.Windows;
using System.Windows.Controls;

namespace DalbeZo.Views.Admin.AdminConsultantGroups.RemoveUsers;

public partial class AdminConsultantGroupManagement_ConsultantGroup_RemoveUsers_WPF : UserControl
{
    public AdminConsultantGroupManagement_ConsultantGroup_RemoveUsers_WPF()
    {
        InitializeComponent();
    }
}

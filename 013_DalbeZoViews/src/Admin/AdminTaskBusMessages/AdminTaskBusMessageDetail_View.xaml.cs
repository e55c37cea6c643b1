/*
 * Code-behind for the task-bus message detail view; it only loads its XAML components.
 */
using System.Windows.Controls;


namespace DalbeZo.Views.Admin.AdminTaskBusMessages;

public partial class AdminTaskBusMessageDetail_View
{
    public AdminTaskBusMessageDetail_View()
    {
        InitializeComponent();
    }
}

/*
 * Code-behind for the consultant group management window: its constructor only loads the XAML, and
 * ViewModel is a plain settable property.
 */
using System.Windows.Controls;
namespace DalbeZo.Views.UserView.AdminConsultantGroups;
/// <summary>
/// Interaction logic for AdminConsultantGroupManagementWPF.xaml
/// </summary>
public partial class AdminConsultantGroupManagementWPF
{
    public AdminConsultantGroupManagement_ViewModel ViewModel { get; set; }
    public AdminConsultantGroupManagementWPF()
    {
        InitializeComponent();
    }
}

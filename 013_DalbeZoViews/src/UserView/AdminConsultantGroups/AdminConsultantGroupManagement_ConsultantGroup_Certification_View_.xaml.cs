/*
 * Code-behind for the certification control; its constructor only loads the XAML, and the control
 * carries no logic of its own.
 */
using System.Windows.Controls;
namespace DalbeZo.Views.UserView.AdminConsultantGroups;
/// <summary>
/// Interaction logic for AdminConsultantGroupManagement_ConsultantGroup_Certification_View.xaml
/// </summary>
public partial class AdminConsultantGroupManagement_ConsultantGroup_Certification_View : UserControl
{
    public AdminConsultantGroupManagement_ConsultantGroup_Certification_View()
    {
        InitializeComponent();
    }
}

/*
 * Code-behind for the company address control; it holds no logic beyond loading its XAML in the
 * constructor.
 */
using System.Windows.Controls;
using CropRecordsWPF;
namespace DalbeZo.Views.UserView.AdminConsultantGroups;
/// <summary>
/// Interaction logic for AdminConsultantGroupManagement_ConsultantGroup_Address_View.xaml
/// </summary>
public partial class AdminConsultantGroupManagement_ConsultantGroup_Address_View : UserControl
{
    public AdminConsultantGroupManagement_ConsultantGroup_Address_View()
    {
        InitializeComponent();
    }
}

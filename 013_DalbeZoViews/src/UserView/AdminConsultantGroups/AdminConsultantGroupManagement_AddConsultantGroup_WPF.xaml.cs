/*
 * Code-behind for the add-group form; the constructor only loads the XAML layout and adds no logic
 * of its own.
 */
using System.Windows;
using System.Windows.Controls;

namespace DalbeZo.Views.UserView.AdminConsultantGroups
{
    /// <summary>
    /// Interaction logic for AdminConsultantGroupManagement_AddConsultantGroup_WPF.xaml
    /// </summary>
    public partial class AdminConsultantGroupManagement_AddConsultantGroup_WPF : UserControl
    {
        public AdminConsultantGroupManagement_AddConsultantGroup_WPF()
        {
            InitializeComponent();
        }
    }
}

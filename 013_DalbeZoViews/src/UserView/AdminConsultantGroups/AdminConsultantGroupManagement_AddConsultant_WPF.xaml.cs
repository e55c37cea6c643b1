/*
 * Code-behind for the add-consultant form; its constructor only loads the XAML layout, and all
 * behaviour sits in the bound view model.
 */
using System.Windows;
using System.Windows.Controls;

namespace DalbeZo.Views.UserView.AdminConsultantGroups
{
    /// <summary>
    /// Interaction logic for AdminConsultantGroupManagement_AddConsultant_WPF.xaml
    /// </summary>
    public partial class AdminConsultantGroupManagement_AddConsultant_WPF : UserControl
    {
        public AdminConsultantGroupManagement_AddConsultant_WPF()
        {
            InitializeComponent();
        }
    }
}

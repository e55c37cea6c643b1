/*
 * Code-behind for the consultant group acres view; its constructor only loads the XAML layout.
 */
using System.Windows;
using System.Windows.Controls;

namespace DalbeZo.Views.UserView.AdminConsultantGroups
{
    /// <summary>
    /// Interaction logic for AdminConsultantGroupsAcres_View.xaml
    /// </summary>
    public partial class AdminConsultantGroupsAcres_View : UserControl
    {
        public AdminConsultantGroupsAcres_View()
        {
            InitializeComponent();
        }
    }
}

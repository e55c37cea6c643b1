/*
 * Code-behind for the contact EULA history view that only loads its markup.
 */
using System.Windows.Controls;

namespace DalbeZo.Views.UserView.AdminUserManagement
{
    public partial class AdminUserManagement_Contact_EulaHistory_View : UserControl
    {
        public AdminUserManagement_Contact_EulaHistory_View()
        {
            this.InitializeComponent();
        }
    }
}

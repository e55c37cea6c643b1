/*
 * Code-behind for the contact editing view that only loads its markup.
 */
using System.Windows.Controls;

namespace DalbeZo.Views.UserView.AdminUserManagement
{
    public partial class AdminUserManagement_Contact_View : UserControl
    {
        public AdminUserManagement_Contact_View()
        {
            this.InitializeComponent();
        }
    }
}

/*
 * Code-behind for the user management view that only loads its markup.
 */
using System.Windows.Controls;

namespace DalbeZo.Views.UserView.AdminUserManagement
{
    public partial class AdminUserManagement_View : UserControl
    {
        public AdminUserManagement_View()
        {
            this.InitializeComponent();
        }
    }
}

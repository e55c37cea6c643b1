/*
 * Loads the view's XAML-defined content through InitializeComponent; nothing else runs here.
 */
using System.Windows.Controls;

namespace DalbeZo.Views.UserView.CompanyUsers
{
    public partial class CompanyUsersView
    {
        public CompanyUsersView()
        {
            InitializeComponent();
        }
    }
}

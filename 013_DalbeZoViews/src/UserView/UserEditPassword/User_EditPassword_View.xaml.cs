/*
 * Code-behind for a WPF password-edit control whose constructor only loads its XAML layout.
 */
using System.Windows.Controls;

namespace DalbeZo.Views.UserView.UserEditPassword
{
    public partial class User_EditPassword_View : UserControl
    {
        public User_EditPassword_View()
        {
            InitializeComponent();
        }
    }
}

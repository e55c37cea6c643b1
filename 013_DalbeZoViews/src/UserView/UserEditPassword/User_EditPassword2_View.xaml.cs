/*
 * Code-behind for a WPF user control that only loads its XAML layout.
 */
using System.Windows.Controls;

namespace DalbeZo.Views.UserView.UserEditPassword;

public partial class User_EditPassword2_View : UserControl
{
    public User_EditPassword2_View()
    {
        InitializeComponent();
    }
}

/*
 * The code-behind for the user view, which loads its XAML in the constructor.
 */
using System.Windows;
using System.Windows.Controls;

namespace DalbeZo.Views.LorbeBex.UserLorbeBex;

public partial class UserLorbeBex_View : UserControl
{
    public UserLorbeBex_View()
    {
        InitializeComponent();
    }

    private void Button_Click(object sender, RoutedEventArgs e)
    {

    }
}

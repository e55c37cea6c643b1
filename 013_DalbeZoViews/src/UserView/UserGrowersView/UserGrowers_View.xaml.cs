/*
 * Code-behind for the growers screen control; it only loads its XAML layout.
 */
using System.Windows.Controls;

namespace DalbeZo.Views.UserView.UserGrowersView;

public partial class UserGrowers_View : UserControl
{
    public UserGrowers_View()
    {
        InitializeComponent();
    }
}

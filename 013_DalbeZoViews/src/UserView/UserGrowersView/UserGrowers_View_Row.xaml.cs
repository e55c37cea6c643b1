/*
 * Code-behind for one grower row control; it only loads its XAML layout.
 */
using System.Windows.Controls;

namespace DalbeZo.Views.UserView.UserGrowersView;

public partial class UserGrowers_View_Row : UserControl
{
    public UserGrowers_View_Row()
    {
        InitializeComponent();
    }
}

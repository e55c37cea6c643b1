/*
 * Code-behind for one farm row control; it only loads its XAML layout.
 */
using System.Windows.Controls;

namespace DalbeZo.Views.UserView.UserGrowersView;

public partial class UserGrowers_View_Row_Farm : UserControl
{
    public UserGrowers_View_Row_Farm()
    {
        InitializeComponent();
    }
}

/*
 * Code-behind that builds the user view's XAML content when constructed.
 */
namespace DalbeZo.Views.FarmView.FarmUsers;

public partial class FarmUsers_User_View
{
    public FarmUsers_User_View()
    {
        InitializeComponent();
    }
}

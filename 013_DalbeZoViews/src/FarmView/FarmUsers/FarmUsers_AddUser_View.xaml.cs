/*
 * Code-behind that builds the add-user view's XAML content when constructed.
 */
namespace DalbeZo.Views.FarmView.FarmUsers;

public partial class FarmUsers_AddUser_View
{
    public FarmUsers_AddUser_View()
    {
        InitializeComponent();
    }
}

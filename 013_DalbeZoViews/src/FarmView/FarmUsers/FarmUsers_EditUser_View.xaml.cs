/*
 * Code-behind that builds the edit-user view's XAML content when constructed.
 */
namespace DalbeZo.Views.FarmView.FarmUsers;

public partial class FarmUsers_EditUser_View
{
    public FarmUsers_EditUser_View()
    {
        InitializeComponent();
    }
}

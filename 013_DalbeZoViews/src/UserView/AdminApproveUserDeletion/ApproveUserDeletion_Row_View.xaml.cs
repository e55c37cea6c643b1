/*
 * Code-behind for one row of the user deletion approval list; its constructor only loads the row's
 * XAML layout.
 */
using System.Windows;
using System.Windows.Controls;

namespace DalbeZo.Views.UserView.AdminApproveUserDeletion
{
    /// <summary>
    /// Interaction logic for ApproveUserDeletion_Row_View.xaml
    /// </summary>
    public partial class ApproveUserDeletion_Row_View : UserControl
    {
        public ApproveUserDeletion_Row_View()
        {
            InitializeComponent();
        }
    }
}

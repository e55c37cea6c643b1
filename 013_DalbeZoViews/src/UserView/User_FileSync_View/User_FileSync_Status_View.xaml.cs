/*
 * Code-behind for the file sync status control; its constructor only loads the XAML layout.
 */
using System.Windows.Controls;

namespace DalbeZo.Views.UserView.User_FileSync_View
{
    /// <summary>
    /// Interaction logic for User_FileSync_Status_View.xaml
    /// </summary>
    public partial class User_FileSync_Status_View : UserControl
    {
        public User_FileSync_Status_View()
        {
            InitializeComponent();
        }
    }
}

/*
 * Code-behind for the file sync setup control; its constructor only loads the XAML layout.
 */
using System.Windows.Controls;

namespace DalbeZo.Views.UserView.User_FileSyncSetup_WPF
{
    /// <summary>
    /// Interaction logic for User_FileSyncSetup_View.xaml
    /// </summary>
    public partial class User_FileSyncSetup_View : UserControl
    {
        public User_FileSyncSetup_View()
        {
            InitializeComponent();
        }
    }
}

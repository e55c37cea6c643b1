/*
 * Code-behind for this user control; its constructor only loads the layout that the matching XAML
 * file defines.
 */
using System.Windows;
using System.Windows.Controls;

namespace DalbeZo.Views.UserView.User_FileSync_View
{
    /// <summary>
    /// Interaction logic for User_FileSync_TroubleShooting_View.xaml
    /// </summary>
    public partial class User_FileSync_TroubleShooting_View : UserControl
    {
        public User_FileSync_TroubleShooting_View()
        {
            InitializeComponent();
        }
    }
}

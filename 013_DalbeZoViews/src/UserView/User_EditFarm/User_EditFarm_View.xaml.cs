/*
 * Code-behind for this user control; its constructor only loads the layout that the matching XAML
 * file defines.
 */
using System.Windows;
using System.Windows.Controls;

namespace DalbeZo.Views.UserView.User_EditFarm
{
    /// <summary>
    /// Interaction logic for User_EditFarm_View.xaml
    /// </summary>
    public partial class User_EditFarm_View : UserControl
    {
        public User_EditFarm_View()
        {
            InitializeComponent();
        }
    }
}

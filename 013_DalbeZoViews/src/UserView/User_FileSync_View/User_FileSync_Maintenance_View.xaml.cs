/*
 * Code-behind for the file-sync maintenance view; it only loads its XAML-defined layout.
 */
using System.Windows;
using System.Windows.Controls;

namespace DalbeZo.Views.UserView.User_FileSync_View
{
    public partial class User_FileSync_Maintenance_View : UserControl
    {
        public User_FileSync_Maintenance_View()
        {
            InitializeComponent();
        }
    }
}

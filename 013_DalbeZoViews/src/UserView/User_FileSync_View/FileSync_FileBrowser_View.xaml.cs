/*
 * Code-behind for the file browser view; it only loads its XAML-defined layout.
 */
using System.Windows;
using System.Windows.Controls;

namespace DalbeZo.Views.UserView.User_FileSync_View
{
    public partial class FileSync_FileBrowser_View : UserControl
    {
        public FileSync_FileBrowser_View()
        {
            InitializeComponent();
        }
    }
}

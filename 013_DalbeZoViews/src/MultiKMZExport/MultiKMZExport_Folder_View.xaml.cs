/*
 * Code-behind for a WPF user control whose constructor only loads its XAML markup; it holds no
 * logic of its own.
 */
using System.Windows;
using System.Windows.Controls;

namespace DalbeZo.Views.MultiKMZExport
{
    /// <summary>
    /// Interaction logic for MultiKMZExport_Folder_View.xaml
    /// </summary>
    public partial class MultiKMZExport_Folder_View : UserControl
    {
        public MultiKMZExport_Folder_View()
        {
            InitializeComponent();
        }
    }
}

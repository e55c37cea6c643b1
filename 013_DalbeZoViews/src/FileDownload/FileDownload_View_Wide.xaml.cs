/*
 * Code-behind for the wide file-download control; it loads the XAML layout, and the download
 * details come from FileDownload_View_ViewModel.
 */
using System.Windows;
using System.Windows.Controls;

namespace DalbeZo.Views.FileDownload
{
    /// <summary>
    /// Interaction logic for FileDownload_View_Wide.xaml
    /// </summary>
    public partial class FileDownload_View_Wide : UserControl
    {
        public FileDownload_View_Wide()
        {
            InitializeComponent();
        }

        private void Button_Click(object sender, RoutedEventArgs e)
        {

        }
    }
}

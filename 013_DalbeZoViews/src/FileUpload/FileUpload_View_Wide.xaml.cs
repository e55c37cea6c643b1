/*
 * Code-behind for the wide file-upload control; it loads the XAML layout, and upload details come
 * from FileUpload_View_ViewModel.
 */
using System.Windows;
using System.Windows.Controls;

namespace DalbeZo.Views.FileUpload
{
    /// <summary>
    /// Interaction logic for FileUpload_View_Wide.xaml
    /// </summary>
    public partial class FileUpload_View_Wide : UserControl
    {
        public FileUpload_View_Wide()
        {
            InitializeComponent();
        }

        private void Button_Click(object sender, RoutedEventArgs e)
        {

        }
    }
}

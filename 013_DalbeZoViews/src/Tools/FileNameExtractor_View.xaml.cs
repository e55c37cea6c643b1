/*
 * Loads the XAML for the image-property tool's view and handles its hyperlink clicks by opening
 * the link's address through the operating system shell.
 */
using System.Diagnostics;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Navigation;

namespace DalbeZo.Views.Tools
{
    /// <summary>
    /// Interaction logic for FileNameExtractor_View.xaml
    /// </summary>
    public partial class FileNameExtractor_View : UserControl
    {
        public FileNameExtractor_View()
        {
            InitializeComponent();
        }

        /// <summary>
        /// UseShellExecute must be true for a URL to open in the default browser, because on .NET
        /// Core it defaults to false. Marking the event handled stops further navigation
        /// processing.
        /// </summary>
        private void Hyperlink_RequestNavigate(object sender, RequestNavigateEventArgs e)
        {
            var info = new ProcessStartInfo()
            {
                FileName = e.Uri.AbsoluteUri,
                UseShellExecute = true
            };
            System.Diagnostics.Process.Start(info);
            e.Handled = true;
        }
    }
}

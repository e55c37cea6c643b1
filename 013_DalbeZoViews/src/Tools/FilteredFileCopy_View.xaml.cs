/*
 * Loads the XAML for the filtered-copy tool's view and opens clicked hyperlinks through the
 * operating system shell.
 */
using System.Diagnostics;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Navigation;

namespace DalbeZo.Views.Tools
{
    /// <summary>
    /// Interaction logic for FilteredFileCopy_View.xaml
    /// </summary>
    public partial class FilteredFileCopy_View : UserControl
    {
        public FilteredFileCopy_View()
        {
            InitializeComponent();
        }

        /// <summary>
        /// With UseShellExecute set, the shell opens the URL in the default browser. Setting
        /// Handled stops the navigation event from being processed further.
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

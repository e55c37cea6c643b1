/*
 * Code-behind for the about screen, opening links from its XAML outside the application.
 */
using System.Diagnostics;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Navigation;

namespace DalbeZo.Views.About
{
    public partial class AboutCropRecordsView : UserControl
    {
        public AboutCropRecordsView()
        {
            InitializeComponent();
        }

        private void Hyperlink_RequestNavigate(object sender, RequestNavigateEventArgs e)
        {
            // UseShellExecute lets the shell open the URI with its registered default handler,
            // such as a browser.
            System.Diagnostics.Process.Start(new ProcessStartInfo(e.Uri.AbsoluteUri) { UseShellExecute = true });
            e.Handled = true;
        }
    }
}

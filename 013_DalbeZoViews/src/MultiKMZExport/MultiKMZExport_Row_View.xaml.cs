/*
 * Code-behind for one row control; beyond loading its XAML, it opens a clicked hyperlink by
 * passing the link's absolute URI to the operating system shell, so a file: link opens in the
 * program associated with that file type.
 */
using System;
using System.Diagnostics;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Navigation;

namespace DalbeZo.Views.MultiKMZExport
{
    /// <summary>
    /// Interaction logic for MultiKMZExport_Row_View.xaml
    /// </summary>
    public partial class MultiKMZExport_Row_View : UserControl
    {
        public MultiKMZExport_Row_View()
        {
            InitializeComponent();
        }

        private void Hyperlink_RequestNavigate(object sender, RequestNavigateEventArgs e)
        {
            // UseShellExecute is what lets a URI, not only an executable, be launched.
            ProcessStartInfo psi = new System.Diagnostics.ProcessStartInfo()
            {
                FileName = e.Uri.AbsoluteUri,
                UseShellExecute = true
            };
            System.Diagnostics.Process.Start(psi);
            // Marking the event handled stops WPF from also trying to navigate the link itself.
            e.Handled = true;
        }
    }
}

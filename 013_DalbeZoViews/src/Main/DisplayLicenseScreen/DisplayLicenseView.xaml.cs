/*
 * Code-behind for the license view. It builds the XAML and opens in an outside handler any
 * hyperlink that raises a navigation request.
 */
using System.Windows.Controls;
using System.Windows;
using System;
using System.Diagnostics;
using System.Windows.Navigation;

namespace DalbeZo.Views.Main.DisplayLicenseScreen
{
    /// <summary>
    /// Interaction logic for DisplayLicenseView.xaml
    /// </summary>
    public partial class DisplayLicenseView : UserControl
    {
        #region Constructors
        public DisplayLicenseView()
        {
            InitializeComponent();
        }
        #endregion

        #region Events
        private void Hyperlink_RequestNavigate(object sender, RequestNavigateEventArgs e)
        {
            // UseShellExecute hands the absolute URI to the shell, which opens it with its
            // registered handler instead of treating it as an executable path.
            System.Diagnostics.Process.Start(new ProcessStartInfo
            {
                FileName = e.Uri.AbsoluteUri,
                UseShellExecute = true
            });
            e.Handled = true;
        }
        #endregion
    }
}

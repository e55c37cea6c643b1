/*
 * Code-behind for the edit-configuration view. Its hyperlink handler opens the clicked link in the
 * system's default handler.
 */
using CropRecordsClientDB;
using System;
using System.Diagnostics;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Navigation;

namespace DalbeZo.Views.UserView.User_FileSync_View
{
    public partial class User_FileSync_EditConfiguration_View : UserControl
    {
        public User_FileSync_EditConfiguration_View()
        {
            InitializeComponent();
        }

        private void Hyperlink_RequestNavigate(object sender, RequestNavigateEventArgs e)
        {
            // Setting UseShellExecute lets the operating system open the URI, and marking the
            // event handled stops WPF from navigating itself.
            System.Diagnostics.Process.Start(new ProcessStartInfo
            {
                FileName = e.Uri.AbsoluteUri,
                UseShellExecute = true
            });
            e.Handled = true;
        }
    }
}

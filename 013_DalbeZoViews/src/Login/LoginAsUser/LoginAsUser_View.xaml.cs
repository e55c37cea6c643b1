/*
 * Code-behind for a WPF login user control: it loads its XAML and copies the password box's
 * SecurePassword into the current DataContext each time the password changes.
 */
using System.Windows;
using System.Windows.Controls;

using CropRecordsClientDB;
using DalbeZo.Views.MainWPF;
using CropRecordsPCL.Reports;

namespace DalbeZo.Views.Login.LoginAsUser
{
    public partial class LoginAsUser_View : UserControl
    {
        public LoginAsUser_View()
        {
            InitializeComponent();
        }
        /// <summary>
        /// The assignment goes through dynamic, so it is resolved at run time: if there is no
        /// DataContext the change is dropped, and a DataContext without a settable SecurePassword
        /// member throws a runtime binder exception.
        /// </summary>
        private void PasswordBox_OnPasswordChanged(object sender, RoutedEventArgs e)
        {
            // Pass the SecurePassword to your view model
            if (DataContext != null)
            {
                ((dynamic)DataContext).SecurePassword = ((PasswordBox)sender).SecurePassword;
            }
        }
    }
}

/*
 * Code-behind for the A&L settings screen. On every key release in the password box, it rebuilds
 * the static SecureString Password from the box's full current text. The view model reads that
 * value when saving. Because the property is static, all instances share it, and it keeps the last
 * text typed.
 */
using System.Security;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace DalbeZo.Views.UserView.CompanyAandL
{
    /// <summary>
    /// Interaction logic for CompanyAandLView.xaml
    /// </summary>
    public partial class CompanyAandLView : UserControl
    {
        public static SecureString Password { get; set; }

        public CompanyAandLView()
        {
            InitializeComponent();
        }

        /// <summary>
        /// A new SecureString is built from the whole current text each time, so deletions and
        /// edits are reflected, not only appended keys.
        /// </summary>
        private void PasswordBox_KeyUp(object sender, KeyEventArgs e)
        {
            CompanyAandLView.Password = new SecureString();
            // The event's original source must be a PasswordBox, or this cast throws.
            var passwordBox = (PasswordBox)e.OriginalSource;

            var passwordString = passwordBox.Password;
            for (int i = 0; i < passwordString.Length; i++)
            {
                char c = passwordString[i];
                CompanyAandLView.Password.AppendChar(c);
            }
        }
    }
}

/*
 * Defines two immutable message shapes, one carrying a contact's ID and name parts and one a
 * user's name with admin and disabled flags, next to the code-behind for the contact list row
 * control, which only loads its XAML.
 */
using System;
using System.Windows;
using System.Windows.Controls;

namespace DalbeZo.Views.UserView.AdminUserManagement
{
    // Custom Messages
    public class AdminUserManagement_ContactChangedMessage
    {
        public Guid ContactID { get; init; }
        public string? FirstName { get; init; }
        public string? LastName { get; init; }
        /// <summary>
        /// Yields an empty string unless both name parts are set: "Ann" and "Lee" give "Ann Lee",
        /// while a null LastName gives "".
        /// </summary>
        public string FullName => (FirstName != null && LastName != null) ? FirstName + " " + LastName : "";
    }

    public class AdminUserManagement_UserChangedMessage
    {
        public string? UserName { get; init; }
        public bool IsAdministrator { get; init; }
        public bool AccountDisabled { get; init; }
    }

    /// <summary>
    /// Interaction logic for AdminUserManagement_UserList_Contact_View.xaml
    /// </summary>
    public partial class AdminUserManagement_UserList_Contact_View : UserControl
    {
        public AdminUserManagement_UserList_Contact_View()
        {
            InitializeComponent();
        }
    }
}

/*
 * Represents one row of the admin user list: a user's login name, full name, administrator and
 * disabled flags, and the contacts linked to them. Each flag has a text twin for display columns,
 * and rows sort by user name. Pressing the row's navigate button hands the user name back to the
 * owning AdminUserManagement_ViewModel, which loads that user's details.
 */
using CropRecordsWPF;
using System.ComponentModel;
using System.Windows.Input;

namespace DalbeZo.Views.UserView.AdminUserManagement
{
    public class AdminUserManagement_UserList_ViewModel : ViewModelBase, System.IComparable<AdminUserManagement_UserList_ViewModel>
    {
        /// <summary>
        /// This is the owning screen view model. NavigateButtonPressed calls back into it, so each
        /// row must be built with the host that will display the selected user.
        /// </summary>
        private AdminUserManagement_ViewModel _hostViewModel;

        public AdminUserManagement_UserList_ViewModel(AdminUserManagement_ViewModel parentViewModel)
        {
            _hostViewModel = parentViewModel;

            _userName1 = "";
            _fullName = "";
            Contacts = new();
        }

        private string? _userName1;
        public string? UserName1
        {
            get
            {
                return _userName1;
            }
            set
            {
                _userName1 = value;
                RaisePropertyChanged("UserName1");
            }
        }

        private string? _fullName;
        public string? FullName
        {
            get
            {
                return _fullName;
            }
            set
            {
                _fullName = value;
                RaisePropertyChanged("FullName");
            }
        }

        private bool _isAdministrator = false;
        public bool IsAdministrator
        {
            get
            {
                return _isAdministrator;
            }
            set
            {
                // SetProperty reports whether the value changed, so the display text is
                // re-announced only on a real change.
                if (SetProperty(ref _isAdministrator, value))
                {
                    RaisePropertyChanged(nameof(IsAdministratorDisplay));
                }
            }
        }

        /// <summary>
        /// Gives "Admin" for administrators and an empty string otherwise, which leaves the column
        /// blank for ordinary users.
        /// </summary>
        public string IsAdministratorDisplay
        {
            get
            {
                if (IsAdministrator)
                    return "Admin";

                return "";
            }
        }

        private bool _accountDisabled = false;
        public bool AccountDisabled
        {
            get
            {
                return _accountDisabled;
            }
            set
            {
                if (SetProperty(ref _accountDisabled, value))
                {
                    RaisePropertyChanged(nameof(AccountDisabledDisplay));
                }
            }
        }

        /// <summary>
        /// Gives "Disabled" or an empty string, mirroring IsAdministratorDisplay.
        /// </summary>
        public string AccountDisabledDisplay
        {
            get
            {
                if (AccountDisabled)
                    return "Disabled";

                return "";
            }
        }

        public BindingList<AdminUserManagement_UserList_Contact_ViewModel>? Contacts
        {
            get; set;
        }

        /// <summary>
        /// Orders rows by user name using culture-sensitive comparison. Both names must be
        /// non-null; the constructor starts them as "", but the setter accepts null.
        /// </summary>
        public int CompareTo(AdminUserManagement_UserList_ViewModel? item2)
        {
            return this._userName1!.CompareTo(item2!.UserName1);
        }

        private ICommand? _navigateCommand;
        public ICommand NavigateCommand
        {
            get
            {
                // The command is built on first read and cached, so every binding shares one
                // instance.
                return _navigateCommand ?? (_navigateCommand = new DelegateCommand(NavigateButtonPressed));
            }
        }
        private void NavigateButtonPressed()
        {
            _hostViewModel.GetUserData(UserName1!);
        }

    }
}

/*
 * Drives a company's users tab. It lists the users fetched from the server and creates new user
 * accounts through an add-user popup. SetCompany must follow construction: it stores the company,
 * sets the header and role defaults from the company type, picks a default time zone and starts
 * GetCompanyUsers, which reads that company. Server calls run on a worker task, and their
 * continuations run on the synchronization context current at the call, so list and property
 * updates return to the caller's thread. Form field setters refresh NewUser_CreateButtonEnabled;
 * creation reports failures in CreateUserAccountError and reloads the list on success.
 */
using CropRecordsClientDB;
using CropRecordsPCL;
using CropRecordsPCL.Helper;
using CropRecordsPCL.ServerConnection;
using CropRecordsWPF;
using NLog;
using System;
using System.ComponentModel;
using System.Linq;
using System.Threading.Tasks;

namespace DalbeZo.Views.UserView.CompanyUsers
{
    [SRDITransient]
    public class CompanyUsersView_ViewModel : ViewModelBase
    {
        private ClientDeviceUser _clientDeviceUser;
        private MELLAREXServerConnection _serverConnection;
        private Company _company;

        /// <summary>
        /// Tells the framework which WPF view displays this view model.
        /// </summary>
        public override Type WPFViewType()
        {
            return typeof(CompanyUsersView);
        }

        public void SetCompany(CropRecordsApp app, Company company)
        {
            App = app;
            _company = company;

            // CompanyName has only a getter, so the field is set here and the notification raised
            // by hand.
            _companyName = company.CompanyName;
            RaisePropertyChanged("CompanyName");


            // Set the TabbedView HeaderText so it will show the Company Name properly
            HeaderText = "Users-" + company.CompanyName;

            // This is an exact string match; any other CompanyType value, including a different
            // case or spacing, counts as a farm.
            IsConsultantGroup = company.CompanyType == "Consultant Group";

            // The new-user role defaults follow the company: consultant for a consultant group,
            // farmer otherwise.
            NewUser_IsConsultant = IsConsultantGroup;
            NewUser_IsFarmer = !IsConsultantGroup;

            // Reading TimeZonesList fills it on first access.
            var tzs = TimeZonesList;

            // Default to Canada Central time
            if (tzs.Any(t => t.ID == "Canada Central Standard Time"))
            {
                // FirstOrDefault cannot return null here because Any just matched; if the ID is
                // absent, TimeZone keeps its earlier value.
                var central = tzs.FirstOrDefault(t => t.ID == "Canada Central Standard Time");
                TimeZone = central;

            }

            // Returns at once; the users arrive later in the task's continuation.
            GetCompanyUsers();
        }

        #region Properties

        private string _companyName = "";
        public string CompanyName => _companyName;

        private string _noItemsStatus = "";
        /// <summary>
        /// Starts as "Loading..." from the constructor and changes only when a fetch returns zero
        /// users.
        /// </summary>
        public string NoItemsStatus
        {
            get { return _noItemsStatus; }
            set
            {
                _noItemsStatus = value;
                RaisePropertyChanged("NoItemsStatus");
            }
        }

        private string _newUserUserName = "";
        public string NewUser_UserName
        {
            get { return _newUserUserName; }
            set
            {
                _newUserUserName = value;
                RaisePropertyChanged("NewUser_UserName");
                // Each form field setter also notifies NewUser_CreateButtonEnabled so the bound
                // button state is reevaluated.
                RaisePropertyChanged("NewUser_CreateButtonEnabled");
            }
        }

        private string newUser_FirstName = "";
        public string NewUser_FirstName
        {
            get { return newUser_FirstName; }
            set
            {
                newUser_FirstName = value;
                RaisePropertyChanged("NewUser_FirstName");
                RaisePropertyChanged("NewUser_CreateButtonEnabled");
            }
        }

        private string newUser_LastName = "";
        public string NewUser_LastName
        {
            get { return newUser_LastName; }
            set
            {
                newUser_LastName = value;
                RaisePropertyChanged("NewUser_LastName");
                RaisePropertyChanged("NewUser_CreateButtonEnabled");
            }
        }

        private string newUser_Password = "";
        public string NewUser_Password
        {
            get { return newUser_Password; }
            set
            {
                newUser_Password = value;
                RaisePropertyChanged("NewUser_Password");
                RaisePropertyChanged("NewUser_CreateButtonEnabled");
            }
        }

        private string createUserAccountError = "";
        public string CreateUserAccountError
        {
            get { return createUserAccountError; }
            set
            {
                createUserAccountError = value;
                RaisePropertyChanged("CreateUserAccountError");
            }
        }

        private CRTimeZone _timeZone;
        public CRTimeZone TimeZone
        {
            get { return _timeZone; }
            set
            {
                _timeZone = value;
                OnPropertyChanged("TimeZone");
            }

        }

        private BindingList<CRTimeZone> _TimeZonesList;
        public BindingList<CRTimeZone> TimeZonesList
        {
            get
            {
                // Filled once from TimeZones_Helper; later reads return the same list instance.
                if (_TimeZonesList != null)
                {
                    return _TimeZonesList;
                }

                _TimeZonesList = new BindingList<CRTimeZone>();

                var timeZones = TimeZones_Helper.GetTimeZonesList();
                foreach (var timeZoneInfo in timeZones)
                {
                    _TimeZonesList.Add(timeZoneInfo);
                }

                return _TimeZonesList;
            }
        }

        private bool _addingNewUser = false;
        public bool AddingNewUser
        {
            get { return _addingNewUser; }
            set
            {
                _addingNewUser = value;
                RaisePropertyChanged("AddingNewUser");
            }
        }

        private bool _showEditUserPopup = false;
        public bool ShowEditUserPopup
        {
            get { return _showEditUserPopup; }
            set
            {
                _showEditUserPopup = value;
                RaisePropertyChanged("ShowEditUserPopup");
            }
        }

        public System.Windows.Input.ICommand CloseEditUserPopupCommand
        {
            get
            {
                // Each get builds a new DelegateCommand that only hides the edit popup.
                return new DelegateCommand(() =>
                {
                    ShowEditUserPopup = false;
                });
            }
        }


        private bool _showAddUserPopup = false;
        public bool ShowAddUserPopup
        {
            get { return _showAddUserPopup; }
            set
            {
                _showAddUserPopup = value;
                RaisePropertyChanged("ShowAddUserPopup");
            }
        }

        /// <summary>
        /// Defaults to true; the constructor and AddCommand both set it to true again.
        /// </summary>
        private bool _newUserEmailPassword = true;
        public bool NewUser_EmailPassword
        {
            get { return _newUserEmailPassword; }
            set
            {
                _newUserEmailPassword = value;
                RaisePropertyChanged("NewUser_EmailPassword");
            }
        }

        private bool _newUserAllowOtherUsersToFindThisUser = true;
        public bool NewUser_AllowOtherUsersToFindThisUser
        {
            get { return _newUserAllowOtherUsersToFindThisUser; }
            set { _newUserAllowOtherUsersToFindThisUser = value; RaisePropertyChanged("NewUser_AllowOtherUsersToFindThisUser"); }
        }

        private bool _newUserIsConsultant = false;

        public bool NewUser_IsConsultant
        {
            get { return _newUserIsConsultant; }
            set
            {
                _newUserIsConsultant = value;
                RaisePropertyChanged("NewUser_IsConsultant");
            }
        }

        private bool _newUserIsFarmer = false;
        public bool NewUser_IsFarmer
        {
            get { return _newUserIsFarmer; }
            set
            {
                _newUserIsFarmer = value;
                RaisePropertyChanged("NewUser_IsFarmer");
            }
        }

        public bool NewUser_CreateButtonEnabled
        {
            get
            {
                // Only the user name is trimmed. For example, a user name of "  " disables the
                // button, while a first name of " " still counts as filled.
                if (_newUserUserName.Trim() != "" && newUser_FirstName != "" && newUser_LastName != "" && newUser_Password != "")
                {
                    return true;
                }
                return false;
            }
        }


        private bool _isConsultantGroup = false;
        public bool IsConsultantGroup
        {
            get { return _isConsultantGroup; }
            set
            {
                _isConsultantGroup = value;
                RaisePropertyChanged("IsConsultantGroup");
                RaisePropertyChanged("IsFarm");
            }
        }
        /// <summary>
        /// IsFarm is the inverse view of the same field; setting either one notifies both
        /// properties.
        /// </summary>
        public bool IsFarm
        {
            get { return !_isConsultantGroup; }
            set
            {
                _isConsultantGroup = !value;
                RaisePropertyChanged("IsConsultantGroup");
                RaisePropertyChanged("IsFarm");
            }
        }


        public System.Windows.Input.ICommand CloseAddUserPopupCommand
        {
            get
            {
                return new DelegateCommand(() =>
                {
                    ShowAddUserPopup = false;
                });
            }
        }




        /// <summary>
        /// Created in the constructor and refilled by GetCompanyUsers.
        /// </summary>
        public BindingList<CompanyUsersView_Row_ViewModel>? Users
        {
            get;
            set;
        }


        public CompanyUsersView_Row_ViewModel SelectedUser
        {
            get;
            set;
        }


        #endregion

        /// <summary>
        /// Backing fields are set directly, so no change notifications are raised here; the
        /// password is pre-generated by Password_Helper with argument 10.
        /// </summary>
        public CompanyUsersView_ViewModel(ClientDeviceUser clientDeviceUser, MELLAREXServerConnection serverConnection)
        {
            _clientDeviceUser = clientDeviceUser;
            _serverConnection = serverConnection;

            _companyName = "";
            _noItemsStatus = "Loading...";

            _newUserUserName = "";
            newUser_FirstName = "";
            newUser_LastName = "";
            newUser_Password = Password_Helper.GenerateRandomPassword(10);

            createUserAccountError = "";
            _newUserEmailPassword = true;
            _newUserAllowOtherUsersToFindThisUser = true;

            Users = new BindingList<CompanyUsersView_Row_ViewModel>();

        }



        public System.Windows.Input.ICommand AddCommand
        {
            get
            {
                // Resets name, user name, password and email option through their setters so the
                // bindings update, then opens the popup. Role flags, time zone and the
                // find-by-others option keep their current values.
                return new DelegateCommand(() =>
                {
                    NewUser_UserName = "";
                    NewUser_FirstName = "";
                    NewUser_LastName = "";
                    NewUser_Password = Password_Helper.GenerateRandomPassword(10);
                    NewUser_EmailPassword = true;
                    ShowAddUserPopup = true;
                });
            }
        }


        public void GetCompanyUsers()
        {
            GetCompanyUsersResultDTO? result = null;

            // result is captured by both lambdas; the continuation reads it after the request task
            // has finished.
            Task.Run(async () =>
            {
                result = await CropRecordsPCL.ServerConnection.GetCompanyUsersRequest.GetCompanyUsers(_serverConnection, _company.CompanyID);
            }).ContinueWith(t =>
            {

                // When the call returns nothing or reports errors, the current list and
                // NoItemsStatus stay unchanged.
                if (result == null)
                {
                    return;
                }

                if (result.Errors)
                {
                    return;
                }

                // The list is cleared before it is refilled, so calling this again, as after a
                // successful create, does not duplicate rows.
                Users.Clear();

                foreach (var companyUser in result.Users)
                {
                    // Duplicate ContactIDs within one response are dropped; if two entries share
                    // an ID, only the first becomes a row.
                    if (!Users.Any(cu => cu.ContactID == companyUser.ContactID))
                    {
                        CompanyUsersView_Row_ViewModel newCompanyUserRow = new CompanyUsersView_Row_ViewModel();
                        newCompanyUserRow.SetCompanyUser(App, _clientDeviceUser, companyUser);
                        Users.Add(newCompanyUserRow);
                    }
                }



                // The check uses the server's count; when users are found, NoItemsStatus is left
                // as it was.
                if (result.Users.Count == 0)
                {
                    NoItemsStatus = "No Users Found...";
                }

            }, TaskScheduler.FromCurrentSynchronizationContext());
        }



        public CropRecordsWPF.RelayCommand<CropRecordsWPF.ViewModelBaseWPF> UserSelectedCommand
        {
            get
            {
                return new CropRecordsWPF.RelayCommand<CropRecordsWPF.ViewModelBaseWPF>(async (viewModel) =>
                {

                    // Only row view models react; any other parameter type is ignored.
                    if (viewModel is CompanyUsersView_Row_ViewModel)
                    {
                        var newVM = viewModel as CompanyUsersView_Row_ViewModel;
                        SelectedUser = newVM;
                        RaisePropertyChanged("SelectedUser");
                        ShowEditUserPopup = true;
                    }

                });
            }
        }




        public System.Windows.Input.ICommand RefreshPasswordCommand
        {
            get
            {
                return new DelegateCommand(() =>
                {
                    // Generates a fresh password through the setter, so the field and the create
                    // button state refresh.
                    NewUser_Password = Password_Helper.GenerateRandomPassword(10);
                });
            }
        }

        public System.Windows.Input.ICommand CreateUserAccountCommand
        {
            get
            {
                return new DelegateCommand(() =>
                {
                    // The create button uses the password-based request path.
                    NewCompanyUserAccount_OldWay();
                });
            }
        }


        private void NewCompanyUserAccount_OldWay()
        {
            bool retval = false;

            bool inputErrors = false;

            CreateUserAccountError = "";

            // The trimmed user name is sent as the email; if it is empty, the method returns
            // without setting an error or the busy flag.
            string newEmail = _newUserUserName.Trim();
            if (newEmail == "")
            {
                inputErrors = true;
            }

            if (inputErrors)
            {
                return;
            }

            // Marks a create request as in progress until the continuation clears it.
            AddingNewUser = true;

            // The hash is taken from the untrimmed password, and both the plain password and its
            // SHA256 form are sent.
            string newPasswordSHA256 = CropRecordsPCL.Helper.Password_Helper.ToPasswordSHA256(newUser_Password);

            CreateCompanyUserAccountResultDTO? result = null;

            Task.Run(async () =>
            {
                result = await CropRecordsPCL.ServerConnection.CreateCompanyUserAccountRequest.CreateCompanyUserAccount(_serverConnection, _company.CompanyID, newEmail, newUser_Password, newPasswordSHA256, NewUser_IsConsultant, NewUser_IsFarmer, newUser_FirstName, newUser_LastName, _newUserEmailPassword, TimeZone.ID, _newUserAllowOtherUsersToFindThisUser);
            }).ContinueWith(t =>
            {

                // A null result is reported as a possible communication error.
                if (result != null)
                {
                    retval = result.Success;

                    if (!retval)
                    {
                        // The flags are checked in this order, so the first true flag picks the
                        // message; with none set, a generic failure is shown.
                        if (result.InvalidUserName)
                        {
                            CreateUserAccountError = "Invalid Username";
                        }
                        else if (result.NotAuthorized)
                        {
                            CreateUserAccountError = "Not authorized to create users for this farm";
                        }
                        else if (result.UserAlreadyExists)
                        {
                            CreateUserAccountError = "User already exists";
                        }
                        else if (result.MissingData)
                        {
                            CreateUserAccountError = "Error: Missing Data";
                        }
                        else
                        {
                            CreateUserAccountError = "Failed to create user";
                        }

                        AddingNewUser = false;

                    }
                    else
                    {
                        // On success the list is fetched again and the popup closes; the form
                        // fields are reset only when AddCommand next runs.
                        GetCompanyUsers();
                        AddingNewUser = false;
                        ShowAddUserPopup = false;
                    }
                }
                else
                {
                    CreateUserAccountError = "Failed to create user - Communication Error?";
                }

                // Reached on every path of the continuation, so the busy flag is cleared whatever
                // the outcome.
                AddingNewUser = false;

            }, TaskScheduler.FromCurrentSynchronizationContext());
        }





        /// <summary>
        /// Follows the same validation and result handling as NewCompanyUserAccount_OldWay, but
        /// calls CreateCompanyUserAccount2 without a password, the email-password option or the
        /// find-by-others option.
        /// </summary>
        private void NewCompanyUserAccount_NewWay()
        {
            bool retval = false;

            bool inputErrors = false;

            CreateUserAccountError = "";

            string newEmail = _newUserUserName.Trim();
            if (newEmail == "")
            {
                inputErrors = true;
            }

            if (inputErrors)
            {
                return;
            }

            AddingNewUser = true;

            CreateCompanyUserAccount2ResultDTO? result = null;

            Task.Run(async () =>
            {
                result = await CropRecordsPCL.ServerConnection.CreateCompanyUserAccount2Request.CreateCompanyUserAccount2(_serverConnection, _company.CompanyID, newEmail, NewUser_IsConsultant, NewUser_IsFarmer, newUser_FirstName, newUser_LastName, TimeZone.ID);
            }).ContinueWith(t =>
            {

                if (result != null)
                {
                    retval = result.Success;

                    if (!retval)
                    {
                        if (result.InvalidUserName)
                        {
                            CreateUserAccountError = "Invalid Username";
                        }
                        else if (result.NotAuthorized)
                        {
                            CreateUserAccountError = "Not authorized to create users for this farm";
                        }
                        else if (result.UserAlreadyExists)
                        {
                            CreateUserAccountError = "User already exists";
                        }
                        else if (result.MissingData)
                        {
                            CreateUserAccountError = "Error: Missing Data";
                        }
                        else
                        {
                            CreateUserAccountError = "Failed to create user";
                        }

                        AddingNewUser = false;

                    }
                    else
                    {
                        GetCompanyUsers();
                        AddingNewUser = false;
                        ShowAddUserPopup = false;
                    }

                }
                else
                {
                    CreateUserAccountError = "Failed to create user - Communication Error?";
                }

                AddingNewUser = false;

            }, TaskScheduler.FromCurrentSynchronizationContext());

        }



        public override void RefreshChildTabbedViews()
        {
            // Passes this view model's TabbedView down to each user row.
            foreach (var row in Users)
            {
                row.TabbedView = this.TabbedView;
            }
        }


        public override void Dispose()
        {
            // User rows are cleared through ViewModelBase_Manager before the base view model is
            // disposed.
            ViewModelBase_Manager.ClearBindingList<CompanyUsersView_Row_ViewModel>(Users);

            base.Dispose();
        }
    }



}

/*
 * Runs the admin user-management screen. A search sends the search text to the server and replaces
 * the bound user list with sorted row view models. Selecting a user opens that user's tab through
 * a navigator. Another command downloads all users as CSV, saves it where the user picks and opens
 * it with the shell. The view model registers for user-changed messages when built, unregisters on
 * Dispose, and patches the administrator and disabled flags of the matching row in place.
 */
using DalbeZo.Messaging;
using CropRecordsClientDB;
using CropRecordsPCL;
using CropRecordsPCL.ServerConnection;
using CropRecordsWPF;
using DynamicData;
using Microsoft.Extensions.DependencyInjection;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Input;

namespace DalbeZo.Views.UserView.AdminUserManagement
{
    [SRDITransient]
    public class AdminUserManagement_ViewModel : ViewModelBase, IMessageHandler<AdminUserManagement_UserChangedMessage>
    {
        readonly DalbeZo.Views.MainWPF.TabbedView.AdminUserManagement_User_TabNavigator _adminUserManagementUserTabNavigator;
        readonly IMessageDispatcher _messageDispatcher;
        readonly IServiceProvider _serviceProvider;

        public AdminUserManagement_ViewModel(ClientDeviceUser clientDeviceUser,
            MELLAREXServerConnection serverConnection,
            DalbeZo.Views.MainWPF.TabbedView.AdminUserManagement_User_TabNavigator adminUserManagementUserTabNavigator,
            IMessageDispatcher messageDispatcher,
            IServiceProvider serviceProvider)
        {
            _clientDeviceUser = clientDeviceUser;
            _serverConnection = serverConnection;
            _adminUserManagementUserTabNavigator = adminUserManagementUserTabNavigator;
            _messageDispatcher = messageDispatcher;
            _serviceProvider = serviceProvider;

            // Registration happens in the constructor, so Dispose must run for the dispatcher to
            // drop this handler.
            _messageDispatcher.RegisterMessageHandler(this);

            this.HeaderText = "User Management";
        }

        public override Type WPFViewType()
        {
            return typeof(AdminUserManagement_View);
        }

        ClientDeviceUser _clientDeviceUser;
        MELLAREXServerConnection _serverConnection = null;
        bool _isLoading;
        public bool IsLoading
        {
            get
            {
                return _isLoading;
            }
            set
            {
                _isLoading = value;
                RaisePropertyChanged(nameof(IsLoading));
                // ShowDownloadButton is the negation of IsLoading, so both bindings are notified
                // together.
                RaisePropertyChanged(nameof(ShowDownloadButton));
            }
        }

        public bool ShowDownloadButton
        {
            get
            {
                return !IsLoading;
            }
        }

        string _searchString = "";
        public string SearchString
        {
            get
            {
                return _searchString;
            } 
            set
            {
                _searchString = value;
                RaisePropertyChanged(nameof(SearchString));
            }
        }

        /// <summary>
        /// The list is a BindingList, so ResetItem in HandleMessage can tell bound controls that a
        /// single row changed.
        /// </summary>
        BindingList<AdminUserManagement_UserList_ViewModel> _users = new BindingList<AdminUserManagement_UserList_ViewModel>();
        public BindingList<AdminUserManagement_UserList_ViewModel> Users
        {
            get
            {
                return _users;
            }
            set 
            {
                _users = value;
            }
        }

        public void SetApp(CropRecordsApp app)
        {
            this.App = app;
            // Each call to SetApp empties the list, and the app is stored for GetUserData.
            ClearUsers();
        }

        void ClearUsers()
        {
            this.Users.Clear();
        }

        public void GetUsers(string searchString)
        {
            CropRecordsPCL.ServerConnection.UserManagementGetUsersResultDTO result = null;
            
            Task.Run(async () => 
            { 
                result = await CropRecordsPCL.ServerConnection.UserManagementGetUsersRequest.UserManagementGetUsers(_serverConnection, searchString);
                
            }).ContinueWith((t) =>
            {
                // A failed or error-flagged search returns early and leaves the current list as it
                // was; if the request throws, result stays null and the same happens.
                if ((result == null) || (result.Errors == true))
                {
                    return;
                }

                // Rows are sorted by the item view model's own default ordering before display.
                IEnumerable<AdminUserManagement_UserList_ViewModel> newUsers = result.Users
                .Select(user => CreateAdminUserManagementUserListViewModel(user))
                .Order();

                // Clear and AddRange run in the continuation on the captured synchronization
                // context, so the bound list changes on the thread that started the search.
                this.Users.Clear();
                this.Users.AddRange(newUsers);

            }, TaskScheduler.FromCurrentSynchronizationContext());
        }

        AdminUserManagement_UserList_ViewModel CreateAdminUserManagementUserListViewModel(CropRecordsPCL.Sync.ServerSync_UserManagement_GetUsers_Result_User_V1 user)
        {
            // Each row gets this view model as its parent.
            var returnViewModel = new AdminUserManagement_UserList_ViewModel(this);
            returnViewModel.UserName1 = user.UserName;
            returnViewModel.IsAdministrator = user.IsAdministrator;
            returnViewModel.AccountDisabled = user.AccountDisabled;
            foreach (CropRecordsPCL.Sync.ServerSync_UserManagement_GetUsers_Result_User_Contact_V1 c in user.Contacts)
            {
                // One contact row is resolved from the service provider per contact, and FullName
                // joins first and last name with a single space.
                var contact = _serviceProvider.GetRequiredService<AdminUserManagement_UserList_Contact_ViewModel>();
                contact.FullName = c.FirstName + " " + c.LastName;
                contact.CompanyName = c.CompanyName;
                contact.CompanyID = c.CompanyID;
                contact.ContactID = c.ContactID;
                contact.CompanyType = c.CompanyType;
                returnViewModel.Contacts.Add(contact);
            }
            return returnViewModel;
        }

        public void GetUserData(string userName)
        {
            // Opens the user's tab inside this screen's TabbedView, passing the app and the
            // current client device user.
            this._adminUserManagementUserTabNavigator.DisplayAdminUserManagement_User(this.TabbedView, this.App, _clientDeviceUser, userName); 
        }

        public ICommand SearchCommand
        {
            get
            {
                return new DelegateCommand(async () =>
                {
                    // GetUsers returns at once, and the list fills later in its continuation.
                    GetUsers(SearchString);
                });
            }
        }

        public ICommand DownloadCSVCommand
        {
            get
            {
                return new DelegateCommand(async () =>
                {
                    // IsLoading hides the download button, so the finally below sets it back to
                    // false on every exit path, a cancelled save dialog included.
                    IsLoading = true;                    
                    try
                    {
                    CropRecordsPCL.ServerConnection.UserManagementGetUsersCSVResultDTO result = await CropRecordsPCL.ServerConnection.UserManagementGetUsersCSVRequest.UserManagementGetUsersCSV(_serverConnection);
                    // An empty CSV string is reported the same way as a server error.
                    if ((result == null)||(result.Errors == true)|| (result.CSVData == ""))
                    {
                        MessageBox.Show("Error Downloading CSV");
                        return;
                    }

                    var dialog = new Microsoft.Win32.SaveFileDialog();
                    dialog.FileName = "croprecordsusers.csv";
                    // ShowDialog returns true only when the user confirms a file name; otherwise
                    // nothing is written.
                    if (dialog.ShowDialog()==true)
                    {
                        var fileName = dialog.FileName;
                        System.IO.File.WriteAllText(fileName, result.CSVData);
                        var p = new ProcessStartInfo()
                        {
                            FileName = fileName,
                            UseShellExecute = true,
                        };
                        // UseShellExecute opens the saved file with whatever program the system
                        // associates with its extension.
                        System.Diagnostics.Process.Start(p);
                    }
                    }
                    finally
                    {
                        IsLoading = false;
                    }
                });
            }
        }

        public override void Dispose()
        {
            // Clears the rows through the shared helper before unregistering and disposing the
            // base.
            CropRecordsWPF.ViewModelBase_Manager.ClearBindingList<AdminUserManagement_UserList_ViewModel>( _users);
            _messageDispatcher.UnregisterMessageHandler(this);
            base.Dispose();
        }

        public void HandleMessage(AdminUserManagement_UserChangedMessage message)
        {
            // Matches on UserName1 and takes the first row with that name, searching a snapshot
            // copy made by ToList.
            var userToUpdate = this.Users.ToList().FirstOrDefault(user => user.UserName1 == message.UserName);
            if (userToUpdate == null)
            {
                return;
            }
            // For example, a message whose two flags both equal the row's returns here, so no
            // reset event fires.
            if ((message.IsAdministrator == userToUpdate.IsAdministrator) &&
                (message.AccountDisabled == userToUpdate.AccountDisabled))
            {
                return;
            }
            userToUpdate.IsAdministrator = message.IsAdministrator;
            userToUpdate.AccountDisabled = message.AccountDisabled;
            // ResetItem raises an item-changed list notification for that index, so bound views
            // redraw just that row.
            Users.ResetItem(Users.IndexOf(userToUpdate));
        }
    }
}

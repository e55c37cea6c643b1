/*
 * Builds the login screen's list of saved users. SetApp must run first: it sets App and the login
 * database, then calls GetUsers, which loads every client-device user, adds a row for each one
 * that exists in the database and is not yet listed, removes rows whose user is gone, then sorts
 * and filters the list. For each server seen, GetUsers also starts a background check for deleted
 * accounts. User and sync events, received through weak handlers, refresh or reload the list on
 * the view's dispatcher. AddNewUserCommand2 runs the add-user login window and then opens a sync
 * window for the new user.
 */
using DalbeZo.Helper;
using DalbeZo.Views.Login;
using DalbeZo.Views.Login.LoginAsUser;
using DalbeZo.Views.MainWPF;
using DalbeZo.Views.MainWPF.TabbedView;
using DalbeZo.Views.UserView.UserViewWPF;
using CropRecordsClientDB;
using CropRecordsClientDB.LoginFlags;
using CropRecordsClientDB.Sync;
using CropRecordsPCL;
using CropRecordsPCL.Helper;
using CropRecordsPCL.Models;
using CropRecordsPCL.Sync;
using CropRecordsWPF;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Diagnostics;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Input;
using System.Security.Cryptography;
using Microsoft.Extensions.DependencyInjection;
using System.Windows.Controls;
using DalbeZo.Login;
using CropRecordsWPF.Helper;

namespace DalbeZo.Views.UserView.UserViewWPF
{
    [SRDITransient]
    public class LoginView_ViewModel : ViewModelBase
    {
        /// <summary>
        /// Set by SetApp; GetUsers, the deleted-account check and the add-user flow all read it.
        /// </summary>
        private CropRecordsClientDB.LoginDB _loginDb;

        public string LoginSearchText
        {
            get { return _loginSearchText; }
            set
            {
                _loginSearchText = value;
                RaisePropertyChanged(nameof(LoginSearchText));
                // Every change of the text reapplies the filter to all rows, including clearing it
                // through ClearLoginSearchTextCommand.
                FilterLogins();
            }
        }

        private string _loginSearchText = "";

        public ObservableCollection<string> LoginMethods { get; } = new ObservableCollection<string>()
        {
            "Legacy",
            "Microsoft Entra",
            "JALMEDOR"
        };


        private string _loginMethod = "Legacy";
        private LoginFlagsRepository _loginFlagsRepository;
        private bool _authMethodChangedWarningIsVisible;

        public bool AuthMethodChangedWarningIsVisible
        {
            get { return _authMethodChangedWarningIsVisible; }
            set
            {
                _authMethodChangedWarningIsVisible = value;
                RaisePropertyChanged(nameof(AuthMethodChangedWarningIsVisible));
            }
        }

        /// <summary>
        /// Depends on the row count, so GetUsers raises a change for it after rebuilding the list.
        /// </summary>
        public string LoginButtonText
        {
            get 
            {
                if (Users.Count <= 0)
                    return "Login";

                return "Login as another user";
            }
        }

        public bool IsDebug
        {
            get
            {
                return GlobalFlags.IsDebug();
            }
        }

        public DalbeZo.Views.Login.LoginViewWPF.LoginView LoginView { get; set; }

        public void SetApp(CropRecordsApp app)
        {
            App = app;
            _loginDb = App.Data.LoginDB;
            _loginFlagsRepository = new LoginFlagsRepository(_loginDb.dbinfo);

            // Copies the static flag's value at the moment SetApp runs.
            AuthMethodChangedWarningIsVisible = DalbeZo.Views.Login.LoginView_WPF.AuthMethodChangedGlobal.AuthMethodChanged;
            GetUsers();
        }

        public BindingList<LoginView_User_ViewModel> Users { get; set; } = new BindingList<LoginView_User_ViewModel>();

        /// <summary>
        /// Builds a fresh server connection for serverName and hands the user and device IDs to the
        /// checker returned for that server. The check runs on a thread-pool task that is not
        /// awaited, so GetUsers continues without waiting for it.
        /// </summary>
        private void CheckForDeletedUsers(string serverName, List<Guid> userIDs, List<Guid> clientDeviceIDs)
        {
            CropRecordsClientDB.Files.CRIO crio = new CropRecordsClientDB.Files.CRIO();
            ServerInfo serverInfo = new ServerInfo(serverName);
            CRHttpWrapper crHttpWrapper = new CRHttpWrapper(NLogILoggerFactory.GetILogger<CRHttpWrapper>(), crio);
            CropRecordsServer server = new CropRecordsServer(NLogILoggerFactory.GetILogger<CropRecordsServer>(), crHttpWrapper, serverInfo, crio, null);
            var deletedAccountsChecker = DalbeZo.Views.Login.CheckForDeletedAccounts.DeletedAccountsCheckerSingulator.GetDeletedAccountsChecker(server, _loginDb, serverName);
            Task.Run(async () =>
            {
                await deletedAccountsChecker.Check(userIDs, clientDeviceIDs);
            });
        }

        private void GetUsers()
        {
            var sw = Stopwatch.StartNew();
            
            var serversAndDevices = new Dictionary<string, ServerUserIDsAndClientDeviceIDs>();
        
            // Loads every client-device user from the login database; the removal pass below
            // compares rows against this whole list.
            List<ClientDeviceUser> clientDevices = LoginDBManager.ClientDeviceUsers(_loginDb, new ClientDeviceUserLoginSettings { JalmeDorLoginLauncher = new JalmeDorLoginLauncher_Desktop(App) });

            foreach(var clientdeviceuser in clientDevices)
            {
                // Users not present in the database get no row and are left out of the per-server
                // ID lists.
                if (clientdeviceuser.ExistsInDatabase)
                {
                    ServerUserIDsAndClientDeviceIDs serverUserIDsAndClientDeviceIDs;
                    string serverName = clientdeviceuser.ServerName;
                    // Groups IDs by server name; for example users A and B on server S1 and C on
                    // S2 give two entries and so two checks. Each ID is stored once per server
                    // even when several users share it.
                    if(serversAndDevices.ContainsKey(serverName))
                    {
                        serverUserIDsAndClientDeviceIDs = serversAndDevices[serverName];
                    }
                    else
                    {
                        serverUserIDsAndClientDeviceIDs = new ServerUserIDsAndClientDeviceIDs();
                        serversAndDevices.Add(serverName, serverUserIDsAndClientDeviceIDs);
                    }

                    if (!serverUserIDsAndClientDeviceIDs.UserIDs.Contains(clientdeviceuser.UserID))
                        serverUserIDsAndClientDeviceIDs.UserIDs.Add(clientdeviceuser.UserID);

                    if (!serverUserIDsAndClientDeviceIDs.ClientDeviceIDs.Contains(clientdeviceuser.ClientDeviceID))
                        serverUserIDsAndClientDeviceIDs.ClientDeviceIDs.Add(clientdeviceuser.ClientDeviceID);

                    // Only users without a row get a new one; existing rows keep their state, and
                    // updates reach them through On_ClientDeviceUser_Event.
                    if (!Users.Any(t => t.ClientDeviceUserID == clientdeviceuser.ClientDeviceUserID))
                    {
                        var clientDeviceUserVM = new LoginView_User_ViewModel();
                        clientDeviceUserVM.SetClientDeviceUser(App, clientdeviceuser);

                        Users.Add(clientDeviceUserVM);
                    }
                }
            }

            
            foreach (string servername in serversAndDevices.Keys)
            {
                ServerUserIDsAndClientDeviceIDs serverUserIDsAndClientDeviceIDs = serversAndDevices[servername];
                CheckForDeletedUsers(servername, serverUserIDsAndClientDeviceIDs.UserIDs, serverUserIDsAndClientDeviceIDs.ClientDeviceIDs);
            }
            
            sw.Stop();

            //is there a list of users to remove
            var toRemove = new List<LoginView_User_ViewModel>();
            foreach (var clientDeviceUserVM in Users)
            {
                // A row is dropped only when its ID is absent from the whole loaded list, not just
                // from the users that exist in the database.
                if (!clientDevices.Any(t => t.ClientDeviceUserID == clientDeviceUserVM.ClientDeviceUserID))
                {
                    toRemove.Add(clientDeviceUserVM);
                }
            }

            //remove them from the list (can't remove while enumerating)
            foreach (var clientDeviceUserVM in toRemove)
            {
                Users.Remove(clientDeviceUserVM);
            }

            // Filtering after the sort is needed because new rows start hidden until their Filter
            // runs.
            BindingListHelper.Sort(Users);
            FilterLogins();

            OnPropertyChanged(nameof(LoginButtonText));
        }


        public void FilterLogins()
        {
            foreach (LoginView_User_ViewModel clientDeviceUserVM in Users)
            {
                clientDeviceUserVM.Filter(LoginSearchText);
            }
        }

        public ICommand AddNewUserCommand2
        {
            get
            {
                // After the login window returns, nothing happens unless it reports success. The
                // new user is then stored with all-farms sync and the selected farm IDs, becomes
                // the navigation target, and, with autoSync fixed to true, a sync window opens for
                // it.
                return new DelegateCommand(async () =>
                {
                    var vm = new LoginAsUser_View_ViewModel();
                    vm.ShowTabCloseButton = false;
                    vm.SetApp(App, _loginDb);

                    App.DisplayWPFWindow(null, true, "Login", ResizeMode.CanResizeWithGrip, new LoginAsUser_View(), vm, 410, 600);

                    if (vm.Success)
                    {
                        var username = vm.UserName;
                        var password = vm.Password;
                        var serverName = vm.ServerName;
                        var syncAllMode = SyncAllMode.AllFarms;
                        var description = vm.Description;
                        var farmIDs = vm.FarmIDsSelected;
                        var autoSync = true;
                        var contactID = vm.ContactID;
                        var userID = vm.UserID;

                        var clientDeviceUser = ClientDeviceUserManager.AddNewUser(_loginDb.dbinfo, userID, username, serverName, contactID, description, syncAllMode, farmIDs);
                        if (autoSync)
                        {
                            App.NavigationState.dbinfo = clientDeviceUser.dbinfo;
                            App.NavigationState.ClientDeviceUser = clientDeviceUser;

                            // Registers the user as current if adding it did not; if CurrentUser
                            // is still null the flow stops with the user already saved but no sync
                            // window shown.
                            if(clientDeviceUser.CurrentUser == null)
                            {
                                DalbeZo.Login.ClientDeviceUserSetCurrentUser.SetCurrentUser(clientDeviceUser, App);
                            }

                            ICurrentUser currentUser = clientDeviceUser.CurrentUser;
                            if (currentUser == null)
                                return;

                            // The sync view model is resolved from the new user's service
                            // provider, not from the login screen's.
                            SyncView_ViewModel syncNewUserVM = currentUser.ServiceProvider.GetRequiredService<SyncView_ViewModel>();

                            syncNewUserVM.SetApp(true);

                            syncNewUserVM.ShowTabCloseButton = false;
                            App.DisplayWPFTabbedWindow(true, "Sync", ResizeMode.CanResizeWithGrip, syncNewUserVM, 1000, 700);
                        }
                    }
                });
            }
        }

        public ICommand ClearLoginSearchTextCommand
        {
            get
            {
                return new DelegateCommand(async () =>
                {
                    // Goes through the property so the filter is reapplied and the binding
                    // notified.
                    LoginSearchText = "";
                });
            }
        }


        public override void SubscribeEvents()
        {
            // The flag guard keeps the handlers from being added twice; weak handlers mean the
            // notification source does not keep this view model alive.
            if (!this.SubscribedToEvents)
            {
                WeakEventManager<CREventSource, ClientDeviceUser_EventArgs>.AddHandler(App.crNotificationSource, "ClientDeviceUser_Event", this.On_ClientDeviceUser_Event);
                WeakEventManager<CREventSource, Sync_EventArgs>.AddHandler(App.crNotificationSource, "Sync_Event", this.On_Sync_Event);
            }
            base.SubscribeEvents();
        }

        public override void UnsubscribeEvents()
        {
            // Removes the handlers only if they were added, mirroring SubscribeEvents.
            if (this.SubscribedToEvents)
            {
                WeakEventManager<CREventSource, ClientDeviceUser_EventArgs>.RemoveHandler(App.crNotificationSource, "ClientDeviceUser_Event", this.On_ClientDeviceUser_Event);
                WeakEventManager<CREventSource, Sync_EventArgs>.RemoveHandler(App.crNotificationSource, "Sync_Event", this.On_Sync_Event);
            }

            base.UnsubscribeEvents();
        }

        public void On_ClientDeviceUser_Event(object Source, ClientDeviceUser_EventArgs args)
        {
            try
            {
                // An update refreshes only the rows with the matching ID; any other verb reloads
                // the whole list through GetUsers.
                if(args.EventTypeVerb == CREventTypeVerb.Update)
                {
                    ThisFormOnlyRunOnUIThread(() =>
                    {
                        ViewModelBase_Manager.RefreshMatchingItems<LoginView_User_ViewModel>(this.Users, args.ClientDeviceUserID);
                    });
                }
                else
                {
                    ThisFormOnlyRunOnUIThread(() =>
                    {
                        GetUsers();
                    });
                }
            }
            catch (Exception e)
            {
                // Logs to the console and rethrows, so the caller still sees the failure.
                Console.WriteLine(e);
                throw;
            }

            
        }

        public void On_Sync_Event(object Source, Sync_EventArgs args)
        {
            // Only a sync state of exactly "Complete" reloads the list; other states are ignored.
            if (args.SyncState == "Complete")
            {
                ThisFormOnlyRunOnUIThread(() =>
                {
                    GetUsers();
                });
            }
        }

        private void ThisFormOnlyRunOnUIThread(Action action)
        {
            // Dispatcher.Invoke runs the action synchronously on the view's thread; with no
            // LoginView set, the action is skipped.
            LoginView?.Dispatcher.Invoke(action);
        }

        public override void Dispose()
        {
            // Clears the row list before the base disposal.
            ViewModelBase_Manager.ClearBindingList(Users);
            base.Dispose();
        }
    }

    /// <summary>
    /// Per-server buckets of distinct user and device IDs collected by GetUsers.
    /// </summary>
    public class ServerUserIDsAndClientDeviceIDs
    {
        public List<Guid> UserIDs { get; set; } = new List<Guid>();
        public List<Guid> ClientDeviceIDs { get; set; } = new List<Guid>();
    }
}

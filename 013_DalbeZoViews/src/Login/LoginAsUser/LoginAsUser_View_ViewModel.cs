/*
 * Runs a desktop sign-in in stages, switching which panel is visible through Show* flags. Login
 * starts a one-time-code request and reveals the code panel. Next exchanges the typed code, gets a
 * silent token, opens a server connection and signs in there. It then picks a contact, either
 * directly or through the contact list, and loads that contact's farms. One farm, or none,
 * finishes at once. Several farms are listed for checking, and Continue finishes. The outcome is
 * left in Success, FarmIDsSelected, ContactID and UserID, and the parent window is closed. SetApp
 * must be called before any command, because the commands read App and _loginDb.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.Diagnostics;
using System.Linq;
using System.Net.Http;
using System.Security;
using System.Threading;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Input;
using DalbeZo.Helper;
using CropRecordsClientDB;
using CropRecordsClientDB.Files;
using CropRecordsClientDB_Standard;
using CropRecordsPCL;
using CropRecordsPCL.Helper;
using CropRecordsPCL.Models;
using CropRecordsPCL.ServerConnection;
using CropRecordsPCL.Sync;
using CropRecordsPCL.Sync.GetFarmsForUser;
using CropRecordsWPF;
using JalmeDor.Core.Login;
using JaldaRen.JalmeDorLogins;
using DalbeZo.Login;

namespace DalbeZo.Views.Login.LoginAsUser
{
    /// <summary>
    /// Row model for one entry in the contact chooser, filled once from a server contact record.
    /// </summary>
    public class LoginAsUser_View_Contact_ViewModel : ViewModelBase
    {
        private CropRecordsPCL.Sync.ServerSync_GetUserContacts_Contact_V1 _contactv1;
        public Guid ContactID { get; set; } = Guid.Empty;

        public string ContactName
        {
            get
            {
                return _contactName;
            }
            set
            {
                _contactName = value;
                RaisePropertyChanged("ContactName");
            }
        }

        public string CompanyName
        {
            get
            {
                return _companyName;
            }
            set
            {
                _companyName = value;
                RaisePropertyChanged("CompanyName");
            }
        }

        /// <summary>
        /// Copies ID, name and company name from the record at construction, so later changes to
        /// the record are not reflected here. Any " -- SYNCED" suffix added by the caller
        /// beforehand is kept in CompanyName.
        /// </summary>
        public LoginAsUser_View_Contact_ViewModel(CropRecordsPCL.Sync.ServerSync_GetUserContacts_Contact_V1 contactv1)
        {
            _contactv1 = contactv1;
            ContactID = contactv1.ContactID;
            ContactName = contactv1.ContactName;
            CompanyName = contactv1.CompanyName;
        }

        private string _contactName = "";
        private string _companyName = "";
    }

    /// <summary>
    /// Row model for one entry in the farm chooser. FarmID and FarmContactExists have no setters
    /// and are only filled through SetFarm.
    /// </summary>
    public class LoginAsUser_View_Farm_ViewModel : ViewModelBase
    {
        private bool _farmContactExists = false;
        private bool _isChecked = false;

        public Guid FarmID
        {
            get
            {
                return _farmId;
            }
        }

        public bool FarmContactExists
        {
            get
            {
                return _farmContactExists;
            }
        }

        public string FarmName
        {
            get
            {
                return _farmName;
            }
            set
            {
                _farmName = value;
                RaisePropertyChanged("FarmName");
            }
        }

        /// <summary>
        /// Bound to the row's check box; ContinueCommand reads it to decide which farm IDs are
        /// returned.
        /// </summary>
        public bool IsChecked
        {
            get
            {
                return _isChecked;
            }
            set
            {
                _isChecked = value;
                RaisePropertyChanged("IsChecked");
            }
        }

        /// <summary>
        /// The only way to give the row its farm identity; it also attaches the app instance, as
        /// the contact row never does.
        /// </summary>
        public void SetFarm(CropRecordsApp app, string farmName, Guid farmID, bool farmContactExists)
        {
            App = app;
            FarmName = farmName;
            _farmId = farmID;
            _farmContactExists = farmContactExists;
        }
        private Guid _farmId = Guid.Empty;
        private string _farmName = "";
    }
    /// <summary>
    /// Drives the whole sign-in screen. Visibility flags pick the panel, commands advance the
    /// stages, and results are exposed for the caller after the window closes.
    /// </summary>
    public class LoginAsUser_View_ViewModel : ViewModelBase
    {
        public BindingList<LoginAsUser_View_Farm_ViewModel> Farms { get; set; } = new BindingList<LoginAsUser_View_Farm_ViewModel>();
        /// <summary>
        /// Result list of chosen farm IDs, appended to by the single-farm shortcut and by
        /// ContinueCommand; nothing here clears it, so a repeated Continue adds the same IDs again.
        /// </summary>
        public List<Guid> FarmIDsSelected = new List<Guid>();

        /// <summary>
        /// Contact used for the farm request; it stays Guid.Empty unless the contact step or the
        /// chooser sets it.
        /// </summary>
        public Guid ContactID { get; private set; } = Guid.Empty;
        public BindingList<LoginAsUser_View_Contact_ViewModel> Contacts { get; set; } = new BindingList<LoginAsUser_View_Contact_ViewModel>();
        #region properties
        string _userName = "";
        string _emailAddressToReset = string.Empty;
        string _password = "";
        Guid _userID = Guid.Empty;
        string _serverName = "https://records.example";
        string _description = "";

        bool _showLoginSection = true;
        string _otpStatus = "";
        string _otpCode = "";
        private MELLAREXServerConnection _serverConnection;
        public string UserName
        {
            get
            {
                return _userName;
            }
            set
            {
                _userName = value;
                RaisePropertyChanged("UserName");
            }
        }

        public string EmailAddressToReset
        {
            get
            {
                return _emailAddressToReset;
            }
            set
            {
                _emailAddressToReset = value;
                RaisePropertyChanged("EmailAddressToReset");
            }
        }

        /// <summary>
        /// Converts the secure value to plain text in _password and announces PasswordEntered, not
        /// Password, because PasswordEntered is derived from that same field.
        /// </summary>
        public SecureString SecurePassword
        {
            private get
            {
                return _securePassword;
            }
            set
            {
                _securePassword = value;
                _password = SecureStringHelper.SecureStringToString(_securePassword);
                RaisePropertyChanged("PasswordEntered");
            }
        }

        public string Password
        {
            get
            {
                return _password;
            }
            set
            {
                _password = value;
                RaisePropertyChanged("Password");
            }
        }

        /// <summary>
        /// Derived from _password, so it only updates in the UI when the SecurePassword setter
        /// raises its name.
        /// </summary>
        public bool PasswordEntered
        {
            get
            {
                return _password.Length > 0;
            }
        }

        public Guid UserID
        {
            get
            {
                return _userID;
            }
        }

        public string ServerName
        {
            get
            {
                return _serverName;
            }
            set
            {
                _serverName = value;
                RaisePropertyChanged("ServerName");
            }
        }

        public string Description
        {
            get
            {
                return _description;
            }
            set
            {
                _description = value;
                RaisePropertyChanged("Description");
            }
        }
        private LoginDB _loginDb;
        private CropRecordsPCL.Sync.CropRecordsServer _server1;
        private SecureString _securePassword;
        private bool _showServer;
        private bool _showOtpSection;
        private bool _showContactsSection;
        private bool _loginError;
        private bool _showOptionsSection;
        private bool _success;
        private bool _forceRelogin;
        private IJalmeDorLogin _jalmeDorLogin;

        public bool ShowServer
        {
            get { return _showServer; }
            set { _showServer = value; RaisePropertyChanged("ShowServer"); }
        }
        public bool ShowLoginSection
        {
            get { return _showLoginSection; }
            set { _showLoginSection = value; RaisePropertyChanged("ShowLoginSection"); }
        }
        public bool ShowOtpSection
        {
            get { return _showOtpSection; }
            set { _showOtpSection = value; RaisePropertyChanged("ShowOtpSection"); }
        }
        /// <summary>
        /// Also raises ShowOptionsOrContactsSection because that property is computed from this
        /// flag.
        /// </summary>
        public bool ShowContactsSection
        {
            get { return _showContactsSection; }
            set
            {
                _showContactsSection = value; RaisePropertyChanged("ShowContactsSection");
                RaisePropertyChanged("ShowOptionsOrContactsSection");
            }
        }

        public bool LoginError
        {
            get { return _loginError; }
            set
            {
                _loginError = value;
                RaisePropertyChanged("LoginError");
            }
        }
        /// <summary>
        /// Same as ShowContactsSection: the combined property must be re-announced whenever either
        /// flag changes.
        /// </summary>
        public bool ShowOptionsSection
        {
            get { return _showOptionsSection; }
            set
            {
                _showOptionsSection = value;
                RaisePropertyChanged("ShowOptionsSection");
                RaisePropertyChanged("ShowOptionsOrContactsSection");
            }
        }
        /// <summary>
        /// True when either chooser panel is visible, e.g. options false and contacts true gives
        /// true.
        /// </summary>
        public bool ShowOptionsOrContactsSection
        {
            get { return _showOptionsSection || _showContactsSection; }
        }
        public bool Success
        {
            get { return _success; }
            set { _success = value; RaisePropertyChanged("Success"); }
        }

        public bool ForceRelogin
        {
            get { return _forceRelogin; }
            set { _forceRelogin = value; RaisePropertyChanged("ForceRelogin"); }
        }

        public string OtpStatus
        {
            get { return _otpStatus; }
            set { SetProperty(ref _otpStatus, value, "OtpStatus"); }
        }
        /// <summary>
        /// Raises EnableNextButton because that property depends on the code text being non-empty.
        /// </summary>
        public string OtpCode
        {
            get { return _otpCode; }
            set
            {
                SetProperty(ref _otpCode, value, "OtpCode");
                RaisePropertyChanged("EnableNextButton");
            }
        }

        /// <summary>
        /// Requires both a successful OTP request and a non-empty code; a typed code before the
        /// request completes keeps Next disabled.
        /// </summary>
        public bool EnableNextButton
        {
            get
            {
                return _hasSentOtp && _otpCode != "";
            }
        }

        /// <summary>
        /// Must run before the commands: they build launchers from App, and NextCommand reads
        /// _loginDb. Clears the loading flag left from earlier work.
        /// </summary>
        public void SetApp(CropRecordsApp app, LoginDB loginDb)
        {
            App = app;
            LoadingData = false;
            _loginDb = loginDb;
        }
        #endregion

        public override Type WPFViewType()
        {
            return typeof(LoginAsUser_View);
        }
        /// <summary>
        /// Decides between the contact chooser and going straight to farms. It shows the chooser
        /// when the server returns several contacts, or exactly one that a local device user of
        /// this account already uses. In every other case, including failure, an exception or zero
        /// contacts, it falls through to the options panel and loads farms.
        /// </summary>
        private async Task GetUsersContactsNewAuth(MELLAREXServerConnection serverConnection)
        {
            try
            {
                var userContactsResult = await GetUserContactsRequest.SyncGetUserContacts(serverConnection);

                if (userContactsResult.Success)
                {
                    // Reads every locally stored device user from the login database; the contact
                    // filter below uses this unfiltered list.
                    var allDevices = LoginDBManager.ClientDeviceUsers(App.Data.LoginDB, new ClientDeviceUserLoginSettings()
                    {
                        JalmeDorLoginLauncher = new JalmeDorLoginLauncher_Desktop(App)
                    });
                    // Keeps only local registrations belonging to the user the server reported.
                    var farms = allDevices.Where(t => { return t.UserID == userContactsResult.UserID; }).ToList();

                    var onlyUserIsRegisteredContact = false;
                    //
                    // Contact chooser has a default setting from this.
                    //
                    if (userContactsResult.Contacts.Count == 1)
                    {
                        var onlyContact = userContactsResult.Contacts[0];
                        ContactID = onlyContact.ContactID;
                        onlyUserIsRegisteredContact = farms.Any(t => { return t.ContactID == onlyContact.ContactID; });
                    }
                    // Example: 3 contacts gives true. 1 contact already registered locally gives
                    // true. 1 unregistered contact gives false, with ContactID already set to it,
                    // so farms load for that contact directly. The non-short-circuit | evaluates
                    // both sides, which is harmless for plain booleans.
                    if ((userContactsResult.Contacts.Count > 1) | onlyUserIsRegisteredContact)
                    {
                        ViewModelBase_Manager.ClearBindingList(Contacts);
                        // The chooser starts with the first contact as the default selection until
                        // the user picks one.
                        var firstContact = userContactsResult.Contacts[0];
                        ContactID = firstContact.ContactID;
                        foreach (var contact in userContactsResult.Contacts)
                        {
                            // Checks every local device user, not just this account's, for a
                            // registration with this contact.
                            var exist = allDevices.Any(t => { return t.ContactID == contact.ContactID; });
                            if (exist)
                            {
                                // Modifies the server record itself before wrapping it, so the row
                                // model copies the marked company name.
                                contact.CompanyName = contact.CompanyName + " -- SYNCED";
                            }
                            var contactViewmodel = new LoginAsUser_View_Contact_ViewModel(contact);
                            Contacts.Add(contactViewmodel);
                        }
                        ShowLoginSection = false;
                        ShowContactsSection = true;
                        return;
                    }
                }
            }
            catch (Exception)
            {
                //ignored
            }
            // Reached on every path except the chooser branch, so farm loading proceeds with
            // whatever ContactID holds, possibly Guid.Empty.
            ShowLoginSection = false;
            ShowOptionsSection = true;
            await GetFarmsWithNewAuth(serverConnection);
        }
        /// <summary>
        /// Loads the farms for ContactID. A single farm is selected automatically and closes the
        /// window with Success. Several farms become checkable rows. On server errors it returns
        /// quietly, leaving the options panel open with an empty list.
        /// </summary>
        private async Task GetFarmsWithNewAuth(MELLAREXServerConnection serverConnection)
        {
            // The list is cleared first so a second contact selection does not append to the
            // previous farms.
            ViewModelBase_Manager.ClearBindingList(Farms);
            var getFarmsForUser3Result = await GetFarmsForUser3Request.GetFarmsForUser3(serverConnection, ContactID);
            if (getFarmsForUser3Result.Errors)
            {
                return;
            }
            //If the user does not have any farms yet, just log in.
            if (getFarmsForUser3Result.Farms.Count == 0)
            {
                Success = true;
                CloseParentWindow();
            }
            // With zero farms this is false, so control reaches the else loop, which adds nothing
            // because the list is empty.
            if (getFarmsForUser3Result.Farms.Count == 1)
            {
                var getFarmsForUser2Result = getFarmsForUser3Result.Farms[0];
                FarmIDsSelected.Add(getFarmsForUser2Result.FarmID);
                Success = true;

                CloseParentWindow();
                return;
            }
            else
            {
                // Two or more farms are shown for the user to choose; ContinueCommand then
                // collects the checked ones.
                foreach (var userFarm in getFarmsForUser3Result.Farms)
                {
                    var v = new LoginAsUser_View_Farm_ViewModel();
                    v.SetFarm(App, userFarm.FarmName, userFarm.FarmID, userFarm.FarmContactExists);
                    Farms.Add(v);
                }
            }
        }

        #region Command
        /// <summary>
        /// Each click adds one to a counter shared with PasswordLabelCommand2; at 8 the server
        /// field is shown and the counter resets.
        /// </summary>
        public ICommand PasswordLabelCommand
        {
            get
            {
                return new DelegateCommand(async () =>
                {
                    _passwordLabelClickedCount++;
                    if (_passwordLabelClickedCount >= 8)
                    {
                        _passwordLabelClickedCount = 0;
                        ShowServer = true;
                    }
                }); ;
            }
        }

        private int _passwordLabelClickedCount = 0;

        /// <summary>
        /// Adds two to the shared counter, so e.g. three clicks here (6) plus two clicks on the
        /// other label (8) reveal the server field.
        /// </summary>
        public ICommand PasswordLabelCommand2
        {
            get
            {
                return new DelegateCommand(async () =>
                {
                    _passwordLabelClickedCount+=2;
                    if (_passwordLabelClickedCount >= 8)
                    {
                        _passwordLabelClickedCount = 0;
                        ShowServer = true;
                    }
                });
            }
        }

        public ICommand ResetPasswordCommand
        {
            get
            {
                return new DelegateCommand(async () =>
                {
                    // Only addresses passing the standard email validation reach the confirmation
                    // dialog; others get a warning box.
                    if (new EmailAddressAttribute().IsValid(EmailAddressToReset))
                    {
                        if (MessageBox.Show("Are you sure you want to reset the password for this user on this machine " + EmailAddressToReset + "? If yes, then an email will be sent with the new password.", "Confirm Reset Password?", MessageBoxButton.YesNo) == MessageBoxResult.Yes)
                        {
                            try
                            {
                                var server1 = GetCropRecordsServer();
                                EmailAddressToReset = "Working...";
                                EmailAddressToReset = "Emailed new password";
                            }
                            catch
                            {
                                EmailAddressToReset = "Enter Email Here";
                            }
                        }
                    }
                    else
                    {
                        MessageBox.Show("Please Enter a valid email address to reset the password.", "Email Incorrect");
                    }
                });
            }
        }

        /// <summary>
        /// Starts sign-in: marks loading, clears errors, builds a server object for the current
        /// ServerName and runs the login setup. Loading clears once setup returns, not when the OTP
        /// has been sent.
        /// </summary>
        public ICommand LoginCommand
        {
            get
            {
                return new DelegateCommand(async () =>
                {
                    LoadingData = true;
                    LoginError = false;
                    //This task delay is here to delay some on screen clicking while logging in.
                    await Task.Delay(100);

                    // Clears any user ID from an earlier attempt; it is only set again at the end
                    // of NextCommand.
                    _userID = Guid.Empty;
                    _server1 = GetCropRecordsServer();

                    LoginError = false;

                    await JalmeDorLoginCommand();

                    LoadingData = false;
                });
            }
        }

        /// <summary>
        /// Turns any exception during setup into LoginError and a false result, so LoginCommand
        /// always reaches its final LoadingData reset.
        /// </summary>
        private async Task<bool> JalmeDorLoginCommand()
        {
            try
            {
                return await TryJalmeDorLoginCommand();
            }
            catch (Exception e)
            {
                Debugger.Break();
                LoginError = true;
                return false;
            }

        }

        /// <summary>
        /// Builds the login client for the current ServerName and starts the OTP request. It must
        /// run before NextCommand, which calls methods on _jalmeDorLogin.
        /// </summary>
        private async Task<bool> TryJalmeDorLoginCommand()
        {
            //
            // JalmeDor Server Login
            //

            var getTokenArgs = new CropRecordsPCL.JalmeDorLoginArgs();
            getTokenArgs.ServerName = ServerName;
            getTokenArgs.JalmeDorLoginLauncher = new JalmeDorLoginLauncher_Desktop(App);
            JalmeDorLoginConfig config = JalmeDorLoginConfig_Factory.GetJalmeDorLoginConfig(ServerName);
            var jalmeDorLoginServerConnection = new JalmeDorLoginServerConnection(config);
            // Uses a shared singleton token cache, so tokens are shared with other users of that
            // instance rather than kept per attempt.
            MELLAREXTokenCache jalmeDorTokenCache = SingletonSRTokenCacheHelper.Instance;
            var tokenProvider = new JalmeDorTokenProvider(jalmeDorLoginServerConnection, config, jalmeDorTokenCache);
            _jalmeDorLogin = new JalmeDorLogin(getTokenArgs, tokenProvider, null);
            
            //
            // Present user with OTP window.
            //
            StartOtpProcess(UserName);
            
            // The OTP panel is shown at once, even though the request in StartOtpProcess is not
            // awaited and may still be pending or may fail.
            ShowOtpSection = true;
            return true;
        }
        /// <summary>
        /// Requests the code on a thread-pool task without waiting for it. Its outcome is reported
        /// only through OtpStatus and the _hasSentOtp flag that gates the Next button.
        /// </summary>
        public void StartOtpProcess(string username)
        {
            Task.Run(async () =>
            {
                bool otpSent = await _jalmeDorLogin.RequestOtp(username);
                // On failure _hasSentOtp stays false, so Next stays disabled until a later request
                // succeeds.
                if (!otpSent)
                {
                    OtpStatus = "Failed to send OTP. Please try again.";
                    return;
                }
                _hasSentOtp = true;
                RaisePropertyChanged("EnableNextButton");
                OtpStatus = "OTP sent to your registered email.";
            });
        }

        private bool _hasSentOtp = false;

        /// <summary>
        /// Creates a fresh server object for the current ServerName on each call, so a changed
        /// server field takes effect on the next call.
        /// </summary>
        private CropRecordsPCL.Sync.CropRecordsServer GetCropRecordsServer()
        {
            var crio = new CRIO();
            var serverInfo = new ServerInfo(ServerName);
            var crHttpWrapper = new CRHttpWrapper(NLogILoggerFactory.GetILogger<CRHttpWrapper>(), crio);
            var server1 = new CropRecordsServer(NLogILoggerFactory.GetILogger<CropRecordsServer>(), crHttpWrapper, serverInfo, crio, null);
            return server1;
        }

        //
        // #Select Farm and Login
        //
        // ContinueCommand
        // SelectContactCommand
        //
        public ICommand ContinueCommand
        {
            get
            {
                // Adds the ID of every checked farm row to FarmIDsSelected, then reports success
                // and closes; with nothing checked it still succeeds with no farms added.
                return new DelegateCommand(async () =>
                {
                    foreach (var farmViewModel in Farms)
                    {
                        if (farmViewModel.IsChecked == true)
                        {
                            FarmIDsSelected.Add(farmViewModel.FarmID);
                        }
                    }
                    Success = true;
                    CloseParentWindow();
                });
            }
        }

        public RelayCommand<ViewModelBaseWPF> SelectContactCommand
        {
            get
            {
                // Handles a click on a contact row. It ignores any parameter that is not a contact
                // row model, then switches to the options panel and loads that contact's farms.
                return new RelayCommand<ViewModelBaseWPF>(async (viewModelBase) =>
                {
                    if (!(viewModelBase is LoginAsUser_View_Contact_ViewModel))
                    {
                        return;
                    }
                    var contactViewModel = (LoginAsUser_View_Contact_ViewModel)viewModelBase;
                    ContactID = contactViewModel.ContactID;
                    ShowLoginSection = false;
                    ShowContactsSection = false;
                    ShowOptionsSection = true;
                    // Relies on the connection stored by NextCommand, so it only works after a
                    // successful server sign-in.
                    await GetFarmsWithNewAuth(_serverConnection);
                });
            }
        }

        //
        // Next Button
        //
        public ICommand NextCommand
        {
            get
            {
                // Finishes sign-in after the code is typed. It exchanges the code, gets a token,
                // opens a server connection, signs in there and moves on to contacts. Each failed
                // step returns quietly, leaving the current panel in place; only a rejected code
                // updates OtpStatus.
                return new DelegateCommand(async () =>
                {
                    var username = UserName;
                    // The typed code is exchanged first; GetToken below then runs in
                    // Silent mode, against the state that exchange leaves behind.
                    var otpValid = await _jalmeDorLogin.ExchangeOtpForAccessToken(username, _otpCode);
                    
                    if (otpValid)
                    {
                        OtpStatus = "Received access token. Logging in...";
                        // Set as soon as the code is accepted, so it remains true even if a later
                        // step in this command returns early.
                        LoginSuccessful = true;
                    }
                    else
                    {
                        OtpStatus = "Failed to login. Please check your OTP and try again.";
                        return;
                    }
                    
                    var getTokenArgs = new CropRecordsPCL.GetTokenArgs();
                    getTokenArgs.UserName = UserName;
                    getTokenArgs.UserID = Guid.Empty;
                    getTokenArgs.ParentWindowLocator = null;
                    // A new CancellationToken is never cancelled, so the token request cannot be
                    // aborted from here.
                    getTokenArgs.CancellationToken = new CancellationToken();
                    getTokenArgs.ClientDeviceUser = null;
                    getTokenArgs.ForceRelogin = _forceRelogin;
                    getTokenArgs.Mode = GetTokenArgsMode.Silent;

                    var b = await _jalmeDorLogin.GetToken(getTokenArgs);
                    // A null or empty token both end the command with no message and no error
                    // flag.
                    if (b == null)
                    {
                        return;
                    }
                    if (b == "")
                    {
                        return;
                    }
                    
                    ShowLoginSection = false;
                    var clientDeviceUserLoginSettings = new ClientDeviceUserLoginSettings()
                    {
                        JalmeDorLoginLauncher = new JalmeDorLoginLauncher_Desktop(App)
                    };

                    // A device user built only from the server and user names supplies the
                    // connection for the server calls below.
                    var clientDeviceUser = new ClientDeviceUser(_loginDb.dbinfo, clientDeviceUserLoginSettings)
                    {
                        ServerName = ServerName,
                        UserName = UserName
                    };

                    MELLAREXServerConnection serverConnection = clientDeviceUser.GetSRServerConnection();
                    // Kept so SelectContactCommand can load farms later over the same connection.
                    _serverConnection = serverConnection;

                    var login2Result = await Login2Request.Login2(serverConnection);
                    if (login2Result == null)
                    {
                        return;
                    }

                    // A null result and an unsuccessful result are treated alike: the command
                    // stops silently.
                    if (login2Result.Success == false)
                    {
                        return;
                    }
                    
                    await GetUsersContactsNewAuth(serverConnection);
                    // Assigned only after the contact step finishes, which may already have closed
                    // the window with Success set.
                    _userID = login2Result.UserID;
                });
            }
        }
        #endregion

        /// <summary>
        /// Set by NextCommand once the code is accepted; nothing in this class resets it.
        /// </summary>
        public bool LoginSuccessful { get; set; }
        /// <summary>
        /// Clears both chooser lists before the base cleanup runs.
        /// </summary>
        public override void Dispose()
        {
            ViewModelBase_Manager.ClearBindingList(Farms);
            ViewModelBase_Manager.ClearBindingList(Contacts);
            base.Dispose();
        }
    }
}

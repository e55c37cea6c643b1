/*
 * Backs an admin screen for one user account. SetApp names the user and starts GetUserData, which
 * fetches the account on a worker thread. Back on the UI thread, the result is copied into backing
 * fields and into contact view models. After that load, most bound property setters send their one
 * value straight to the server through UserManagementSaveUserData. They do this either as a named
 * argument or, for flags kept in the account's UserSettings list, through AddOrRemoveUserSetting.
 * The administrator and disabled flags also broadcast a change message, and commands open the
 * devices tab, the reset-password window and a resend-verification prompt.
 */
using DalbeZo.Messaging;
using DalbeZo.Views.MainWPF.TabbedView;
using CropRecordsClientDB;
using CropRecordsPCL;
using CropRecordsPCL.Helper;
using CropRecordsPCL.ServerConnection;
using CropRecordsPCL.Sync;
using CropRecordsWPF;
using Microsoft.Extensions.DependencyInjection;
using JalmeDor.Core.Reports;
using System.ComponentModel;
using System.Windows;
using System.Windows.Input;

namespace DalbeZo.Views.UserView.AdminUserManagement;

/// <summary>
/// Holds the editable state of one user account for the admin user management tabs; which user it
/// shows is fixed by the name passed to SetApp.
/// </summary>
[SRDITransient]
public class AdminUserManagement_User_ViewModel : ViewModelBase
{

    /// <summary>
    /// Names AdminUserManagement_User_View as the WPF view type that goes with this view model.
    /// </summary>
    public override Type WPFViewType() => typeof(AdminUserManagement_User_View);

    #region Members

    /// <summary>
    /// Display-only: setting it raises the change notification but sends nothing to the server.
    /// SetApp and LoadFromUserData write the backing field directly, and the stored name is what
    /// SetPassword and SendChangedMessage send.
    /// </summary>
    public string UserName
    {
        get { return _userName; }
        set
        {
            _userName = value;
            RaisePropertyChanged(nameof(UserName));
        }
    }

    string _userName = "";

    public string UserType
    {
        get { return _userType; }
        set
        {
            _userType = value;
            RaisePropertyChanged(nameof(UserType));
        }
    }

    string _userType = "";

    /// <summary>
    /// Filled from the loaded account and passed by VerifyEmailCommand; like UserName, its setter
    /// does not save.
    /// </summary>
    public Guid UserId
    {
        get { return _userId; }
        set
        {
            _userId = value;
            RaisePropertyChanged(nameof(UserId));
        }
    }

    Guid _userId = Guid.Empty;

    /// <summary>
    /// Unlike IsAdministrator, this setter has no equality check. Every assignment, even of the
    /// same text, raises the notification and starts a separate save request. LoadFromUserData
    /// writes _email instead, so loading does not send the address back to the server.
    /// </summary>
    public string Email
    {
        get { return _email; }
        set
        {
            _email = value;
            RaisePropertyChanged(nameof(Email));
            SaveEmail(_email);
        }
    }

    /// <summary>
    /// SetProperty gates the save and the message, so assigning the current value does nothing
    /// more. A real change both queues the server save and broadcasts the new administrator and
    /// disabled state.
    /// </summary>
    public bool IsAdministrator
    {
        get { return _isAdministrator; }
        set
        {
            if (SetProperty(ref _isAdministrator, value))
            {
                SaveIsAdministrator(_isAdministrator);
                SendChangedMessage();
            }
        }
    }

    private bool _isAdministrator;

    /// <summary>
    /// Same gating as IsAdministrator: only a changed value saves and sends the change message. The
    /// message carries both flags, so a listener gets the full pair each time.
    /// </summary>
    public bool AccountDisabled
    {
        get { return _accountDisabled; }
        set
        {
            if (SetProperty(ref _accountDisabled, value))
            {
                SaveAccountDisabled(_accountDisabled);
                SendChangedMessage();
            }
        }
    }

    private bool _accountDisabled;

    /// <summary>
    /// Map builder depends on map generation, so turning generation off also turns the builder off
    /// through its setter, which saves the builder flag first. Example: both true and the admin
    /// clears generation. The builder setter stores false and saves it, and its own check does not
    /// fire because generation is already false. Then generation false is saved. The two saves run
    /// as separate background tasks, so the order they finish in is not fixed.
    /// </summary>
    public bool SwatMapsGenerationEnabled
    {
        get { return _swatMapsGenerationEnabled; }
        set
        {
            _swatMapsGenerationEnabled = value;
            RaisePropertyChanged(nameof(SwatMapsGenerationEnabled));
            // The cascade only fires while the builder is on, so clearing generation with the
            // builder already off saves just the one flag.
            if (!_swatMapsGenerationEnabled && this._swatMapBuilderEnabled)
            {
                SwatMapBuilderEnabled = false;
            }
            SaveSwatMapsGenerationEnabled(_swatMapsGenerationEnabled);
        }
    }

    private bool _swatMapsGenerationEnabled;

    public bool BeldavioEmployee
    {
        get { return _beldavioEmployee; }
        set
        {
            _beldavioEmployee = value;
            RaisePropertyChanged(nameof(BeldavioEmployee));
            SaveBeldavioEmployee(_beldavioEmployee);
        }
    }

    private bool _beldavioEmployee;

    public bool QualeVexEnabled
    {
        get { return _qualeVexEnabled; }
        set
        {
            _qualeVexEnabled = value;
            RaisePropertyChanged(nameof(QualeVexEnabled));
            SaveQualeVexEnabled(_qualeVexEnabled);
        }
    }

    private bool _qualeVexEnabled;

    /// <summary>
    /// Inverse of the rule in SwatMapsGenerationEnabled: turning the builder on while generation is
    /// off first sets generation on, which saves it, and then saves the builder. The recursion
    /// stops after one step because the generation setter only cascades when generation is being
    /// turned off.
    /// </summary>
    public bool SwatMapBuilderEnabled
    {
        get { return _swatMapBuilderEnabled; }
        set
        {
            _swatMapBuilderEnabled = value;
            OnPropertyChanged(nameof(SwatMapBuilderEnabled));
            if (_swatMapBuilderEnabled && !SwatMapsGenerationEnabled)
            {
                SwatMapsGenerationEnabled = true;
            }
            SaveSwatMapBuilderEnabled(_swatMapBuilderEnabled);
        }
    }

    private bool _swatMapBuilderEnabled;

    /// <summary>
    /// Bound state only, never saved; LoadFromUserData sets it to the inverse of the account's
    /// Verified flag, so it is true only for an unverified account.
    /// </summary>
    public bool EnableVerifyEmailButton
    {
        get { return _enableVerifyEmailButton; }
        set
        {
            _enableVerifyEmailButton = value;
            RaisePropertyChanged(nameof(EnableVerifyEmailButton));
        }
    }

    private bool _enableVerifyEmailButton;

    public bool QualeVexShowAllMaps
    {
        get { return _qualeVexShowAllMaps; }
        set
        {
            _qualeVexShowAllMaps = value;
            RaisePropertyChanged(nameof(QualeVexShowAllMaps));
            SaveQualeVexShowAllMaps(_qualeVexShowAllMaps);
        }
    }

    private bool _qualeVexShowAllMaps;

    /// <summary>
    /// This flag and the WebApp, Pessl, Polygrids, SoilTestFormat, FieldMapViewer and TelveVexsTech
    /// flags are loaded by checking whether their setting name is contained in UserSettings. They
    /// are saved by adding or removing that same name, so the string must match on both sides for
    /// the value to survive a reload.
    /// </summary>
    public bool QualeVexAdvancedDiagnostics
    {
        get { return _qualeVexAdvancedDiagnostics; }
        set
        {
            _qualeVexAdvancedDiagnostics = value;
            RaisePropertyChanged(nameof(QualeVexAdvancedDiagnostics));
            SaveQualeVexAdvancedDiagnostics(_qualeVexAdvancedDiagnostics);
        }
    }

    private bool _qualeVexAdvancedDiagnostics;

    public bool WebAppTester
    {
        get { return _webAppTester; }
        set
        {
            _webAppTester = value;
            RaisePropertyChanged(nameof(WebAppTester));
            SaveWebAppTester(_webAppTester);
        }
    }

    private bool _webAppTester;

    public bool WebAppAdmin
    {
        get { return _webAppAdmin; }
        set
        {
            _webAppAdmin = value;
            RaisePropertyChanged(nameof(WebAppAdmin));
            SaveWebAppAdmin(_webAppAdmin);
        }
    }

    private bool _webAppAdmin;

    public bool PesslAdmin
    {
        get { return _pesslAdmin; }
        set
        {
            _pesslAdmin = value;
            RaisePropertyChanged(nameof(PesslAdmin));
            SavePesslAdmin(_pesslAdmin);
        }
    }

    private bool _pesslAdmin;

    public bool PolygridsAdmin
    {
        get { return _polygridsAdmin; }
        set
        {
            _polygridsAdmin = value;
            RaisePropertyChanged(nameof(PolygridsAdmin));
            SavePolygridsAdmin(_polygridsAdmin);
        }
    }

    private bool _polygridsAdmin;

    public bool SoilTestFormatAdmin
    {
        get { return _soilTestFormatAdmin; }
        set
        {
            _soilTestFormatAdmin = value;
            RaisePropertyChanged(nameof(SoilTestFormatAdmin));
            SaveSoilTestFormatAdmin(_soilTestFormatAdmin);
        }
    }

    private bool _soilTestFormatAdmin;

    public bool FieldMapViewerAdmin
    {
        get { return _fieldMapViewerAdmin; }
        set
        {
            _fieldMapViewerAdmin = value;
            RaisePropertyChanged(nameof(FieldMapViewerAdmin));
            SaveFieldMapViewerAdmin(_fieldMapViewerAdmin);
        }
    }

    private bool _fieldMapViewerAdmin;

    /// <summary>
    /// Loaded from the dedicated RxExportEnabled field of the user data, but saved through the
    /// "RxExport" user setting name rather than a named argument.
    /// </summary>
    public bool RxExport
    {
        get { return _rxExport; }
        set
        {
            _rxExport = value;
            RaisePropertyChanged(nameof(RxExport));
            SaveRxExportAdmin(_rxExport);
        }
    }

    private bool _rxExport;

    /// <summary>
    /// Saved through its own named argument, like the account flags above, not through the
    /// UserSettings list.
    /// </summary>
    public bool YPPAdmin
    {
        get { return _yppAdmin; }
        set
        {
            _yppAdmin = value;
            RaisePropertyChanged(nameof(YPPAdmin));
            SaveYPPAdmin(_yppAdmin);
        }
    }

    private bool _yppAdmin;

    public bool YPPEditingEnabled
    {
        get { return _yppEditingEnabled; }
        set
        {
            _yppEditingEnabled = value;
            RaisePropertyChanged(nameof(YPPEditingEnabled));
            SaveYPPEditingEnabled(_yppEditingEnabled);
        }
    }

    private bool _yppEditingEnabled;

    public bool ElnoRexMachineLearningEditingEnabled
    {
        get { return _elnoRexMachineLearningEditingEnabled; }
        set
        {
            _elnoRexMachineLearningEditingEnabled = value;
            RaisePropertyChanged(nameof(ElnoRexMachineLearningEditingEnabled));
            SaveElnoRexMachineLearningEditingEnabled(_elnoRexMachineLearningEditingEnabled);
        }
    }

    private bool _elnoRexMachineLearningEditingEnabled;

    public bool TelveVexsTech
    {
        get { return _telveVexsTech; }
        set
        {
            _telveVexsTech = value;
            RaisePropertyChanged(nameof(TelveVexsTech));
            SaveTelveVexsTech(_telveVexsTech);
        }
    }

    private bool _telveVexsTech;

    /// <summary>
    /// Backing field for Email; LoadFromUserData fills it directly to avoid the saving setter.
    /// </summary>
    string _email = "";

    public string EulaAcceptedText
    {
        get { return _eulaAcceptedText; }
        set
        {
            _eulaAcceptedText = value;
            RaisePropertyChanged(nameof(EulaAcceptedText));
        }
    }

    string _eulaAcceptedText = "";

    /// <summary>
    /// Rebuilt in full on each load. Every item gets this view model's TabbedView, and
    /// RefreshChildTabbedViews copies it again when it runs.
    /// </summary>
    public BindingList<AdminUserManagement_User_Contact_ViewModel> Contacts { get; set; } = new BindingList<AdminUserManagement_User_Contact_ViewModel>();

    /// <summary>
    /// Supplied by the constructor; the server connection is passed to every request below, and the
    /// service provider creates the contact and reset-password view models.
    /// </summary>
    private readonly AdminConsultantGroupManagement_ConsultantGroup_TabNavigator _adminConsultantGroupManagementConsultantGroupTabNavigator;
    private readonly AdminUserManagement_ClientDevices_TabNavigator _adminUserManagementClientDevicesTabNavigator;
    private readonly ClientDeviceUser _clientDeviceUser;
    private readonly IServiceProvider _serviceProvider;
    private readonly MELLAREXServerConnection _srServerConnection;
    private readonly IMessageDispatcher _messageDispatcher;
    /// <summary>
    /// Last loaded server record, null until the first successful load. The save methods and the
    /// devices command read its UserID and ContactID, so setters that save should only run after
    /// LoadFromUserData.
    /// </summary>
    private UserManagementGetUserDataResultDTO _userdata;
    #endregion

    #region Constructor

    /// <summary>
    /// Only stores dependencies; nothing is fetched until SetApp runs.
    /// </summary>
    public AdminUserManagement_User_ViewModel(
        ClientDeviceUser clientDeviceUser,
        IServiceProvider serviceProvider,
        MELLAREXServerConnection serverConnection,
        IMessageDispatcher messageDispatcher,
        AdminConsultantGroupManagement_ConsultantGroup_TabNavigator adminConsultantGroupManagementConsultantGroupTabNavigator,
        AdminUserManagement_ClientDevices_TabNavigator adminUserManagementClientDevicesTabNavigator
        )
    {
        _clientDeviceUser = clientDeviceUser;
        _serviceProvider = serviceProvider;
        _srServerConnection = serverConnection;
        _adminConsultantGroupManagementConsultantGroupTabNavigator = adminConsultantGroupManagementConsultantGroupTabNavigator;
        _adminUserManagementClientDevicesTabNavigator = adminUserManagementClientDevicesTabNavigator;
        _messageDispatcher = messageDispatcher;
    }

    /// <summary>
    /// Starts everything for one user: it records the app used by ResetPasswordCommand, sets the
    /// tab header and begins the load. Example: userName "alpha" gives the header "User - alpha".
    /// The name is stored in the field without a change notification, and the method returns before
    /// the data arrives.
    /// </summary>
    public void SetApp(CropRecordsApp app, string userName)
    {
        App = app;
        HeaderText = "User - " + userName;
        _userName = userName;
        GetUserData();
    }

    #endregion

    #region Loading Methods

    /// <summary>
    /// Fetches on a thread-pool thread and continues on the captured synchronization context, so
    /// LoadFromUserData raises notifications and fills the BindingList on the thread that called
    /// SetApp. The continuation runs even if the request task faulted; a fault leaves
    /// userDataResult null. A null result and a result with Errors set both return early, and
    /// Loading is not cleared in either case.
    /// </summary>
    private void GetUserData()
    {
        // Local shared by both lambdas; the continuation only starts after the first task ends, so
        // it sees whatever the request assigned.
        UserManagementGetUserDataResultDTO userDataResult = null;
        Task.Run(async () =>
        {
            userDataResult = await UserManagementGetUserDataRequest.UserManagementGetUserData(_srServerConnection, _userName);
        }).ContinueWith(t =>
        {
            if (userDataResult == null) return;
            if (userDataResult.Errors) return;
            LoadFromUserData(userDataResult);
            Loading = false;
        }, System.Threading.Tasks.TaskScheduler.FromCurrentSynchronizationContext());
    }

    /// <summary>
    /// Writes the backing fields instead of the properties, so loading triggers none of the save
    /// calls, the SWAT map cascades or the change message. The notifications are then raised by
    /// hand so the bindings read the new values.
    /// </summary>
    private void LoadFromUserData(UserManagementGetUserDataResultDTO userdata)
    {
        _userdata = userdata;
        _userName = userdata.UserName;
        _userType = userdata.UserType;
        _email = userdata.Email;
        _userId = userdata.UserID;
        _isAdministrator = userdata.IsAdministrator;
        _accountDisabled = userdata.AccountDisabled;
        // Set through the property, so this one also raises its own notification.
        EnableVerifyEmailButton = !userdata.Verified;
        _swatMapsGenerationEnabled = userdata.IsSwatMapsGenerationEnabled;
        _qualeVexEnabled = userdata.IsQualeVexEnabled;
        _swatMapBuilderEnabled = userdata.IsSwatMapBuilderEnabled;
        _beldavioEmployee = userdata.IsBeldavioEmployee;
        _qualeVexShowAllMaps = userdata.QualeVexShowAllMaps;
        _yppAdmin = userdata.YPPAdmin;
        _yppEditingEnabled = userdata.YPPEditingEnabled;
        _elnoRexMachineLearningEditingEnabled = userdata.ElnoRexMachineLearningEditingEnabled;
        // The setting names here must equal the strings used by the matching Save methods, or a
        // saved flag reads back as false.
        _qualeVexAdvancedDiagnostics = userdata.UserSettings.Contains("QualeVexAdvancedDiagnostics");
        _webAppTester = userdata.UserSettings.Contains("WebAppTester");
        _webAppAdmin = userdata.UserSettings.Contains("WebAppAdmin");
        _pesslAdmin = userdata.UserSettings.Contains("PesslAdmin");
        _polygridsAdmin = userdata.UserSettings.Contains("PolygridsAdmin");
        _soilTestFormatAdmin = userdata.UserSettings.Contains("SoilTestFormatAdmin");
        _fieldMapViewerAdmin = userdata.UserSettings.Contains("FieldMapViewerAdmin");
        _rxExport = userdata.RxExportEnabled;
        _telveVexsTech = userdata.UserSettings.Contains("TelveVexsTech");
        RaisePropertyChanged(nameof(UserName));
        RaisePropertyChanged(nameof(UserType));
        RaisePropertyChanged(nameof(Email));
        RaisePropertyChanged(nameof(EnableVerifyEmailButton));
        RaisePropertyChanged(nameof(IsAdministrator));
        RaisePropertyChanged(nameof(AccountDisabled));
        RaisePropertyChanged(nameof(SwatMapsGenerationEnabled));
        RaisePropertyChanged(nameof(QualeVexEnabled));
        RaisePropertyChanged(nameof(SwatMapBuilderEnabled));
        RaisePropertyChanged(nameof(BeldavioEmployee));
        RaisePropertyChanged(nameof(QualeVexShowAllMaps));
        RaisePropertyChanged(nameof(QualeVexAdvancedDiagnostics));
        RaisePropertyChanged(nameof(YPPAdmin));
        RaisePropertyChanged(nameof(YPPEditingEnabled));
        RaisePropertyChanged(nameof(ElnoRexMachineLearningEditingEnabled));
        RaisePropertyChanged(nameof(WebAppTester));
        RaisePropertyChanged(nameof(WebAppAdmin));
        RaisePropertyChanged(nameof(PesslAdmin));
        RaisePropertyChanged(nameof(PolygridsAdmin));
        RaisePropertyChanged(nameof(SoilTestFormatAdmin));
        RaisePropertyChanged(nameof(FieldMapViewerAdmin));
        RaisePropertyChanged(nameof(RxExport));
        RaisePropertyChanged(nameof(TelveVexsTech));

        // Clears before adding, so a reload replaces the list instead of appending. Each contact
        // view model is resolved from the service provider and given the account's UserID along
        // with its own contact data.
        Contacts.ClearBindingList();
        foreach (var userContactViewModelData in userdata.Contacts)
        {
            var contactViewModel = _serviceProvider.GetRequiredService<AdminUserManagement_User_Contact_ViewModel>();
            contactViewModel.TabbedView = TabbedView;
            contactViewModel.SetData(userContactViewModelData, userdata.UserID);
            Contacts.Add(contactViewModel);
        }
    }

    #endregion

    #region Command

    /// <summary>
    /// Builds a new command on every get. It passes the loaded record, which is still null if the
    /// load has not finished.
    /// </summary>
    public ICommand DisplayDevicesCommand
    {
        get
        {
            return new DelegateCommand(() =>
            {
                _adminUserManagementClientDevicesTabNavigator.DisplayAdminUserManagement_ClientDevices(TabbedView, _userdata);
            });
        }
    }

    /// <summary>
    /// Does nothing before SetApp has stored the app. The reset view model receives this instance,
    /// and the window opens with resizing turned off.
    /// </summary>
    public ICommand ResetPasswordCommand
    {
        get
        {
            return new DelegateCommand(() =>
            {
                if (App == null) return;
                var viewModel = _serviceProvider.GetRequiredService<AdminUserManagement_ResetPassword_ViewModel>();
                viewModel.SetData(this);
                App.DisplayWPFWindow(null, "Reset Password", ResizeMode.NoResize, new AdminUserManagement_ResetPassword_WPF(), viewModel);
            });
        }
    }

    /// <summary>
    /// Hashes the plain password with Password_Helper.ToPasswordSHA256 on the worker thread, so
    /// only the hash is passed to the request, and targets the current _userName. The message box
    /// shows on the synchronization context captured at the call. Nothing is shown when the result
    /// is null, which includes a faulted task, or when it has Errors set. A Success value other
    /// than true shows the failure text.
    /// </summary>
    public void SetPassword(string password)
    {
        UserManagementSetPasswordResultDTO result = null;
        Task.Run(async () =>
        {
            var sha256Password = Password_Helper.ToPasswordSHA256(password);
            result = await UserManagementSetPasswordRequest.UserManagementSetPassword(_srServerConnection, _userName, sha256Password);
        }).ContinueWith(t =>
        {
            if (result == null) return;
            if (result.Errors) return;
            MessageBox.Show(result.Success == true ? "Password Set" : "Could Not Set Password");
        }, System.Threading.Tasks.TaskScheduler.FromCurrentSynchronizationContext());
    }

    #endregion

    #region Save Data

    /// <summary>
    /// Each Save method runs the request on a worker thread and sends one value as a named
    /// argument, alongside the loaded UserID and ContactID, so each request carries only that one
    /// value. The caller is never told the outcome: this continuation returns on null or Errors and
    /// does nothing else, and later ones are empty.
    /// </summary>
    private void SaveIsAdministrator(bool isAdministrator)
    {
        UserManagementSaveUserDataResultDTO result = null;
        Task.Run(async () =>
        {
            result = await UserManagementSaveUserDataRequest.UserManagementSaveUserData(
                _srServerConnection, _userdata.UserID, _userdata.ContactID, isAdministrator: isAdministrator);
        }).ContinueWith(t =>
        {
            if (result == null) return;
            if (result.Errors) return;
        }, System.Threading.Tasks.TaskScheduler.FromCurrentSynchronizationContext());
    }

    private void SaveSwatMapsGenerationEnabled(bool isSwatMapGenerationEnabled)
    {
        UserManagementSaveUserDataResultDTO result = null;
        Task.Run(async () =>
        {
            result = await UserManagementSaveUserDataRequest.UserManagementSaveUserData(_srServerConnection, _userdata.UserID, _userdata.ContactID, isSwatMapGenerationEnabled: isSwatMapGenerationEnabled);
        }).ContinueWith(t =>
        {
            if (result == null) return;
            if (result.Errors) return;
        }, System.Threading.Tasks.TaskScheduler.FromCurrentSynchronizationContext());
    }

    private void SaveBeldavioEmployee(bool isBeldavioEmployee)
    {
        UserManagementSaveUserDataResultDTO result = null;
        Task.Run(async () =>
        {
            result = await UserManagementSaveUserDataRequest.UserManagementSaveUserData(_srServerConnection, _userdata.UserID, _userdata.ContactID,
                isBeldavioEmployee: isBeldavioEmployee);
        }).ContinueWith(t =>
        {
        }, System.Threading.Tasks.TaskScheduler.FromCurrentSynchronizationContext());
    }

    private void SaveQualeVexEnabled(bool isQualeVexEnabled)
    {
        UserManagementSaveUserDataResultDTO result = null;
        Task.Run(async () =>
        {
            result = await UserManagementSaveUserDataRequest.UserManagementSaveUserData(_srServerConnection, _userdata.UserID, _userdata.ContactID,
                isQualeVexEnabled: isQualeVexEnabled);
        }).ContinueWith(t =>
        {
        }, System.Threading.Tasks.TaskScheduler.FromCurrentSynchronizationContext());
    }

    private void SaveSwatMapBuilderEnabled(bool isSwatMapBuilderEnabled)
    {
        UserManagementSaveUserDataResultDTO result = null;
        Task.Run(async () =>
        {
            result = await UserManagementSaveUserDataRequest.UserManagementSaveUserData(_srServerConnection, _userdata.UserID, _userdata.ContactID,
                isSwatMapBuilderEnabled: isSwatMapBuilderEnabled);
        }).ContinueWith(t =>
        {
        }, System.Threading.Tasks.TaskScheduler.FromCurrentSynchronizationContext());
    }

    private void SaveQualeVexShowAllMaps(bool qualeVexShowAllMaps)
    {
        UserManagementSaveUserDataResultDTO result = null;
        Task.Run(async () =>
        {
            result = await UserManagementSaveUserDataRequest.UserManagementSaveUserData(_srServerConnection, _userdata.UserID, _userdata.ContactID,
                qualeVexShowAllMaps: qualeVexShowAllMaps);
        }).ContinueWith(t =>
        {
        }, System.Threading.Tasks.TaskScheduler.FromCurrentSynchronizationContext());
    }

    /// <summary>
    /// Settings kept in the UserSettings list go through AddOrRemoveUserSetting, keyed by the same
    /// string LoadFromUserData checks.
    /// </summary>
    private void SaveQualeVexAdvancedDiagnostics(bool qualeVexAdvancedDiagnostics)
    {
        UserManagementSaveUserDataResultDTO result = null;
        Task.Run(async () =>
        {
            result = await AddOrRemoveUserSetting(qualeVexAdvancedDiagnostics, "QualeVexAdvancedDiagnostics");
        }).ContinueWith(t =>
        {
        }, System.Threading.Tasks.TaskScheduler.FromCurrentSynchronizationContext());
    }

    private void SaveWebAppTester(bool webAppTester)
    {
        UserManagementSaveUserDataResultDTO result = null;
        Task.Run(async () =>
        {
            result = await AddOrRemoveUserSetting(webAppTester, "WebAppTester");
        }).ContinueWith(t =>
        {
        }, System.Threading.Tasks.TaskScheduler.FromCurrentSynchronizationContext());
    }

    private void SaveWebAppAdmin(bool webAppAdmin)
    {
        UserManagementSaveUserDataResultDTO result = null;
        Task.Run(async () =>
        {
            result = await AddOrRemoveUserSetting(webAppAdmin, "WebAppAdmin");
        }).ContinueWith(t =>
        {
        }, System.Threading.Tasks.TaskScheduler.FromCurrentSynchronizationContext());
    }

    private void SavePesslAdmin(bool pesslAdmin)
    {
        UserManagementSaveUserDataResultDTO result = null;
        Task.Run(async () =>
        {
            result = await AddOrRemoveUserSetting(pesslAdmin, "PesslAdmin");
        }).ContinueWith(t =>
        {
        }, System.Threading.Tasks.TaskScheduler.FromCurrentSynchronizationContext());
    }

    private void SavePolygridsAdmin(bool polygridsAdmin)
    {
        UserManagementSaveUserDataResultDTO result = null;
        Task.Run(async () =>
        {
            result = await AddOrRemoveUserSetting(polygridsAdmin, "PolygridsAdmin");
        }).ContinueWith(t =>
        {
        }, System.Threading.Tasks.TaskScheduler.FromCurrentSynchronizationContext());
    }

    private void SaveSoilTestFormatAdmin(bool soilTestFormatAdmin)
    {
        UserManagementSaveUserDataResultDTO result = null;
        Task.Run(async () =>
        {
            result = await AddOrRemoveUserSetting(soilTestFormatAdmin, "SoilTestFormatAdmin");
        }).ContinueWith(t =>
        {
        }, System.Threading.Tasks.TaskScheduler.FromCurrentSynchronizationContext());
    }

    private void SaveFieldMapViewerAdmin(bool fieldMapViewerAdmin)
    {
        UserManagementSaveUserDataResultDTO result = null;
        Task.Run(async () =>
        {
            result = await AddOrRemoveUserSetting(fieldMapViewerAdmin, "FieldMapViewerAdmin");
        }).ContinueWith(t =>
        {
        }, System.Threading.Tasks.TaskScheduler.FromCurrentSynchronizationContext());
    }

    /// <summary>
    /// Sends the "RxExport" setting name through AddOrRemoveUserSetting rather than a dedicated
    /// named argument.
    /// </summary>
    private void SaveRxExportAdmin(bool rxExport)
    {
        UserManagementSaveUserDataResultDTO result = null;
        Task.Run(async () =>
        {
            result = await AddOrRemoveUserSetting(rxExport, "RxExport");
        }).ContinueWith(t =>
        {
        }, System.Threading.Tasks.TaskScheduler.FromCurrentSynchronizationContext());
    }

    private void SaveTelveVexsTech(bool telveVexsTech)
    {
        UserManagementSaveUserDataResultDTO result = null;
        Task.Run(async () =>
        {
            result = await AddOrRemoveUserSetting(telveVexsTech, "TelveVexsTech");
        }).ContinueWith(t =>
        {
        }, System.Threading.Tasks.TaskScheduler.FromCurrentSynchronizationContext());
    }

    /// <summary>
    /// True adds the named setting to the account and false removes it. The server call is the same
    /// in both cases and only the named argument differs, so exactly one of userSettingToAdd or
    /// userSettingToRemove is sent.
    /// </summary>
    private async System.Threading.Tasks.Task<UserManagementSaveUserDataResultDTO> AddOrRemoveUserSetting(bool value, string userSettingName)
    {
        if (value == true)
        {
            return await UserManagementSaveUserDataRequest.UserManagementSaveUserData(_srServerConnection, _userdata.UserID, _userdata.ContactID, userSettingToAdd: userSettingName);
        }
        else
        {
            return await UserManagementSaveUserDataRequest.UserManagementSaveUserData(_srServerConnection, _userdata.UserID, _userdata.ContactID, userSettingToRemove: userSettingName);
        }
    }

    private void SaveYPPAdmin(bool yppAdmin)
    {
        UserManagementSaveUserDataResultDTO result = null;
        Task.Run(async () =>
        {
            result = await UserManagementSaveUserDataRequest.UserManagementSaveUserData(
                _srServerConnection, _userdata.UserID, _userdata.ContactID, yppAdmin: yppAdmin);
        }).ContinueWith(t =>
        {
        }, System.Threading.Tasks.TaskScheduler.FromCurrentSynchronizationContext());
    }

    private void SaveYPPEditingEnabled(bool yppEditingEnabled)
    {
        UserManagementSaveUserDataResultDTO result = null;
        Task.Run(async () =>
        {
            result = await UserManagementSaveUserDataRequest.UserManagementSaveUserData(
                _srServerConnection, _userdata.UserID, _userdata.ContactID, yppEditingEnabled: yppEditingEnabled);
        }).ContinueWith(t =>
        {
        }, System.Threading.Tasks.TaskScheduler.FromCurrentSynchronizationContext());
    }

    private void SaveElnoRexMachineLearningEditingEnabled(bool elnoRexMachineLearningEditingEnabled)
    {
        UserManagementSaveUserDataResultDTO result = null;
        Task.Run(async () =>
        {
            result = await UserManagementSaveUserDataRequest.UserManagementSaveUserData(
                _srServerConnection, _userdata.UserID, _userdata.ContactID,
                elnoRexMachineLearningEditingEnabled: elnoRexMachineLearningEditingEnabled);
        }).ContinueWith(t =>
        {
        }, System.Threading.Tasks.TaskScheduler.FromCurrentSynchronizationContext());
    }

    /// <summary>
    /// Only reached from the AccountDisabled setter after SetProperty reports a change.
    /// </summary>
    private void SaveAccountDisabled(bool accountDisabled)
    {
        UserManagementSaveUserDataResultDTO result = null;
        Task.Run(async () =>
        {
            result = await UserManagementSaveUserDataRequest.UserManagementSaveUserData(
                _srServerConnection, _userdata.UserID, _userdata.ContactID, accountDisabled: accountDisabled);
        }).ContinueWith(t =>
        {
        }, System.Threading.Tasks.TaskScheduler.FromCurrentSynchronizationContext());
    }

    /// <summary>
    /// Runs for every Email assignment, so each new value sends its own request.
    /// </summary>
    private void SaveEmail(string email)
    {
        UserManagementSaveUserDataResultDTO result = null;
        Task.Run(async () =>
        {
            result = await UserManagementSaveUserDataRequest.UserManagementSaveUserData(
                _srServerConnection, _userdata.UserID, _userdata.ContactID, email: email);
        }).ContinueWith(t =>
        {
        }, System.Threading.Tasks.TaskScheduler.FromCurrentSynchronizationContext());
    }

    #endregion

    #region Command

    /// <summary>
    /// The confirmation is modal on the UI thread, and only a Yes answer sends the request, using
    /// the current UserId and Email. Any exception from the request is swallowed, so the admin gets
    /// no result either way and EnableVerifyEmailButton stays as it was.
    /// </summary>
    public ICommand VerifyEmailCommand
    {
        get
        {
            return new DelegateCommand(async () =>
            {
                var res = MessageBox.Show(
                    "Are you sure you want to resend the verification  " + Email + "? If yes, then an email will be sent for verification.",
                    "Confirm Resend Verification Email?", MessageBoxButton.YesNo);
                if (res == MessageBoxResult.Yes)
                {
                    try
                    {
                        await AdminResendVerificationEmailRequest.AdminResendVerificationEmail(_srServerConnection, UserId, Email);
                    }
                    catch
                    {
                        // ignored
                    }
                }
            });
        }
    }

    #endregion

    /// <summary>
    /// Reads the backing fields after SetProperty has stored the new value, so the message carries
    /// the updated flag together with the other flag's current value. It names the user by
    /// _userName, not by UserId.
    /// </summary>
    private void SendChangedMessage()
    {
        _messageDispatcher.SendMessage(new AdminUserManagement_UserChangedMessage
        {
            UserName = _userName,
            IsAdministrator = _isAdministrator,
            AccountDisabled = _accountDisabled
        });
    }

    /// <summary>
    /// Copies this view's TabbedView into every contact before the base refresh, matching what
    /// LoadFromUserData does for newly created contacts.
    /// </summary>
    public override void RefreshChildTabbedViews()
    {
        foreach (AdminUserManagement_User_Contact_ViewModel c in Contacts)
        {
            c.TabbedView = this.TabbedView;
        }

        base.RefreshChildTabbedViews();
    }

}

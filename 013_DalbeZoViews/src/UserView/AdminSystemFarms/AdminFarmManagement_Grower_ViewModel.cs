/*
 * Backs the admin screen for one grower company. SetApp starts GetFarmCompany, which sends seven
 * server requests at once and waits for all of them. A continuation on the UI synchronization
 * context then fills the company fields, the farm, certification, integration and user child view
 * models, and the EULA text. The VR licence is held as one tick value in _vrExpiry, read three
 * ways: -1 is perpetual, 0 is unlicensed, and anything else is the UTC expiry; VRExpiry,
 * VRLicensingMode and LicensingModeDateTime all write it. Closing the licence popup saves a
 * changed value, and the company edit commands stage values in the New* properties for
 * SaveCompanyCommand to send.
 */
using System.ComponentModel;
using System.Diagnostics;
using System.Windows.Input;
using DalbeZo.Views.MainWPF.TabbedView;
using CropRecordsClientDB;
using CropRecordsPCL;
using CropRecordsPCL.Helper;
using CropRecordsPCL.Models;
using CropRecordsPCL.ServerConnection;
using CropRecordsPCL.Sync;
using CropRecordsWPF;
using Microsoft.Extensions.DependencyInjection;
using Newtonsoft.Json;

namespace DalbeZo.Views.UserView.AdminSystemFarms;

[SRDITransient]
public class AdminFarmManagement_Grower_ViewModel : ViewModelBase
{
    private readonly IServiceProvider _serviceProvider;
    private CropRecordsClientDB.ClientDeviceUser _clientDeviceUser;
    /// <summary>
    /// Used for every server request this view model sends: the initial load, the licence save and
    /// the company rename.
    /// </summary>
    private readonly MELLAREXServerConnection _srServerConnection;

    public AdminFarmManagement_Grower_ViewModel(
        CropRecordsClientDB.ClientDeviceUser clientDeviceUser,
        CropRecordsPCL.ServerConnection.MELLAREXServerConnection serverConnection,
        IServiceProvider serviceProvider,
        FarmerDesktopUsageReport_TabNavigator farmerDesktopUsageReportTabNavigator
    )
    {
        _clientDeviceUser = clientDeviceUser;
        _srServerConnection = serverConnection;
        _serviceProvider = serviceProvider;
        _farmerDesktopUsageReportTabNavigator = farmerDesktopUsageReportTabNavigator;
        // Placeholder tab title until SetUserData replaces it with the loaded company name.
        HeaderText = "Grower";
    }

    public override Type WPFViewType()
    {
        return typeof(AdminFarmManagement_Grower_View);
    }

    public Guid CompanyID
    {
        get => _companyId;
        set
        {
            _companyId = value;
            OnPropertyChanged("CompanyID");
        }
    }

    public string CompanyName
    {
        get => _companyName;
        set
        {
            _companyName = value;
            OnPropertyChanged("CompanyName");
        }
    }

    public string FileSyncRootDirectoryName
    {
        get => _fileSyncRootDirectoryName;
        set
        {
            _fileSyncRootDirectoryName = value;
            OnPropertyChanged("FileSyncRootDirectoryName");
        }
    }

    public string FileSyncDirectoryName
    {
        get => _fileSyncDirectoryName;
        set
        {
            _fileSyncDirectoryName = value;
            OnPropertyChanged("FileSyncDirectoryName");
        }
    }

    public bool Disabled
    {
        get => _disabled;
        set
        {
            _disabled = value;
            OnPropertyChanged("Disabled");
        }
    }

    /// <summary>
    /// Setting this refreshes the display string and, through SetLicensingEnum, the mode and the
    /// picker date, so assigning the same value again re-raises all three.
    /// </summary>
    public long VRExpiry
    {
        get => _vrExpiry;
        set
        {
            _vrExpiry = value;
            OnPropertyChanged("VRExpiry");
            OnPropertyChanged("VRLicensingString");
            SetLicensingEnum();
        }
    }

    public bool EditingCompany
    {
        get => _editingCompany;
        set
        {
            _editingCompany = value;
            RaisePropertyChanged("EditingCompany");
        }
    }

    public string NewCompanyName
    {
        get => _newCompanyName;
        set
        {
            _newCompanyName = value;
            RaisePropertyChanged("NewCompanyName");
        }
    }

    public string NewFileSyncRootDirectoryName
    {
        get => _newFileSyncRootDirectoryName;
        set
        {
            // The helper strips characters not allowed in sync directory names, so the stored and
            // later saved value is the cleaned one rather than what was typed.
            _newFileSyncRootDirectoryName =
                FilePaths_Helper.RemoveInvalidCharactersFromFileSyncDirectoryName(value);
            RaisePropertyChanged("NewFileSyncRootDirectoryName");
        }
    }

    public string NewFileSyncDirectoryName
    {
        get => _newFileSyncDirectoryName;
        set
        {
            // Same filtering as the root directory name, applied on every assignment including the
            // copy made by EditCompanyCommand.
            _newFileSyncDirectoryName =
                FilePaths_Helper.RemoveInvalidCharactersFromFileSyncDirectoryName(value);
            RaisePropertyChanged("NewFileSyncDirectoryName");
        }
    }

    /// <summary>
    /// Choices offered for each certification; SetUserData falls back to "Uncertified" when the
    /// company has no record for a type.
    /// </summary>
    public BindingList<string> CertificationCategories { get; set; } =
        ["Uncertified", "Certified"];

    public BindingList<AdminFarmManagement_Grower_Farm_ViewModel> Farms { get; set; } =
        [];

    public BindingList<AdminFarmManagement_Grower_Certification_ViewModel> Certifications { get; set; } =
        [];
    
    public BindingList<AdminFarmManagement_Grower_Integration_ViewModel> Integrations { get; set; } =
        [];

    public BindingList<AdminFarmManagement_Grower_User_ViewModel> Users { get; set; } = [];

    public string EulaAcceptedText
    {
        get => _eulaAcceptedText;
        set
        {
            _eulaAcceptedText = value;
            RaisePropertyChanged("EulaAcceptedText");
        }
    }

    /// <summary>
    /// Derives the mode from _vrExpiry: -1 gives Perpetual, 0 ticks gives Unlicensed, and any other
    /// value gives Expiry with the picker date set to that UTC instant in local time. The mode
    /// notification is raised only when the mode differs, and for Perpetual and Unlicensed the
    /// picker date keeps its previous value.
    /// </summary>
    private void SetLicensingEnum()
    {
        VRLicensingModeEnum tmpMode = VRLicensingModeEnum.Unlicensed;

        tmpMode = VRLicensingModeEnum.Unlicensed;

        if (_vrExpiry == -1L)
        {
            tmpMode = VRLicensingModeEnum.Perpetual;
        }
        else if (_vrExpiry != TimeSpan.FromDays(0).Ticks)
        {
            tmpMode = VRLicensingModeEnum.Expiry;

            var expiryDateTime = new DateTime(_vrExpiry, DateTimeKind.Utc);
            var localExpiryDateTime = expiryDateTime.ToLocalTime();
            _licensingModeDateTime = localExpiryDateTime;
            RaisePropertyChanged("LicensingModeDateTime");
        }

        if (_vrLicensingMode != tmpMode)
        {
            _vrLicensingMode = tmpMode;
            OnPropertyChanged("VRLicensingMode");
        }
    }

    /// <summary>
    /// Converts the picked local time to UTC ticks and writes _vrExpiry directly, bypassing the
    /// VRExpiry setter, so neither VRLicensingString nor the mode is refreshed here; that happens
    /// when a successful popup save reassigns VRExpiry.
    /// </summary>
    public DateTime LicensingModeDateTime { get => _licensingModeDateTime; set
    {
        _licensingModeDateTime = value;
        _vrExpiry = _licensingModeDateTime.ToUniversalTime().Ticks;
    }
    }

    /// <summary>
    /// Recomputed from _vrExpiry on every get. -1 gives "Licensed - no expiry" and 0 gives
    /// "Unlicensed". Any other value is read as UTC ticks and compared with the current UTC time to
    /// pick the "Licenced - Expires" or "Expired" wording, both showing the local date. A tick
    /// count outside DateTime's range throws in the constructor, and the catch leaves the text as
    /// "Unlicensed".
    /// </summary>
    public string VRLicensingString
    {
        get
        {
            string txt = "Unlicensed";
            if (_vrExpiry == -1L)
            {
                txt = "Licensed - no expiry";
            }
            else if (_vrExpiry == TimeSpan.FromDays(0).Ticks)
            {
                txt = "Unlicensed";
            }
            else
            {
                try
                {
                    var expiryDateTime = new DateTime(_vrExpiry, DateTimeKind.Utc);
                    var localExpiryDateTime = expiryDateTime.ToLocalTime();
                    var nowUtcDateTime = DateTime.UtcNow;
                    // Both sides are UTC, so the local time zone does not move the cutoff; only
                    // the displayed date is converted to local.
                    if (expiryDateTime > nowUtcDateTime)
                    {
                        //not expired
                        txt = string.Format("Licenced - Expires {0}",
                            (localExpiryDateTime.ToString("MMM d, yyyy")));
                    }
                    else
                    {
                        //expired
                        txt = string.Format("Expired - {0}", (localExpiryDateTime.ToString("MMM d, yyyy")));
                    }
                }
                catch (Exception)
                {
                }
            }

            return txt;
        }
    }

    /// <summary>
    /// Changing the mode rewrites _vrExpiry to match. Expiry seeds the picker with the current
    /// local time and stores it as UTC ticks, Perpetual stores -1, and Unlicensed stores 0. Setting
    /// the same mode again does nothing, so an existing expiry date is kept.
    /// </summary>
    public VRLicensingModeEnum VRLicensingMode
    {
        get => _vrLicensingMode;
        set
        {
            VRLicensingModeEnum v = value;
            if (_vrLicensingMode != v)
            {
                _vrLicensingMode = v;

                if (_vrLicensingMode == VRLicensingModeEnum.Expiry)
                {
                    _licensingModeDateTime = DateTime.Now;
                    _vrExpiry = _licensingModeDateTime.ToUniversalTime().Ticks;
                    OnPropertyChanged("LicensingModeDateTime");
                }
                else if (_vrLicensingMode == VRLicensingModeEnum.Perpetual)
                {
                    _vrExpiry = -1L;
                }
                else if (_vrLicensingMode == VRLicensingModeEnum.Unlicensed)
                {
                    _vrExpiry = TimeSpan.FromDays(0).Ticks;
                }

                RaisePropertyChanged("VRLicensingMode");
            }
        }
    }

    /// <summary>
    /// EditVRLicensingCommand toggles this. On close, if _vrExpiry no longer equals
    /// _vrExpiryOriginal (the value from the last load or successful save), the company id, name
    /// and new expiry are sent in the background while the saving popup is shown.
    /// </summary>
    public bool ShowEditVRLicensingPopup
    {
        get => _showEditVrLicensingPopup;
        set
        {
            FarmManagementEditFarmCompanyResultDTO result = null;
            ShowSavingChangesPopup = false;
            _showEditVrLicensingPopup = value;
            OnPropertyChanged("ShowEditVRLicensingPopup");

            if (!_showEditVrLicensingPopup && _vrExpiryOriginal != VRExpiry)
            {
                result = null;

                ShowSavingChangesPopup = true;
                // The request runs off the UI thread; its result reaches the continuation through
                // the captured local, which is only read after the task has finished.
                Task.Run(async () =>
                {
                    result = await FarmManagementEditFarmCompanyRequest.FarmManagementEditFarmCompany(_srServerConnection, _companyId, _companyName, _vrExpiry);
                }).ContinueWith(t =>
                {
                    // The continuation runs on the context captured when the popup closed, so this
                    // setter must be driven from the UI thread. A null result or one with Errors
                    // leaves _vrExpiryOriginal unchanged, so closing the popup again resends the
                    // edited value.
                    if (result != null)
                    {
                        if (!result.Errors)
                        {
                            _vrExpiryOriginal = VRExpiry;
                            // Reassigning the same value runs the setter only to refresh
                            // VRLicensingString, the mode and the picker date.
                            VRExpiry = _vrExpiry;
                        }
                    }

                    // Runs on every outcome, including a faulted request task, because this
                    // ContinueWith has no continuation options.
                    ShowSavingChangesPopup = false;
                }, TaskScheduler.FromCurrentSynchronizationContext());
            }
        }
    }

    public bool ShowSavingChangesPopup
    {
        get => _showSavingChangesPopup;
        set
        {
            _showSavingChangesPopup = value;
            OnPropertyChanged("ShowSavingChangesPopup");
        }
    }

    /// <summary>
    /// Set once the load continuation has finished, whether or not any request succeeded.
    /// </summary>
    public bool DataLoaded
    {
        get => _dataLoaded;
        set
        {
            _dataLoaded = value;
            RaisePropertyChanged("DataLoaded");
        }
    }

    /// <summary>
    /// Starts as "Loading..."; only a successful users response with no users replaces it, so a
    /// failed users request leaves the text unchanged.
    /// </summary>
    public string NoUsersStatus {
        get => _noUsersStatus;
        set
        {
            _noUsersStatus = value;
            RaisePropertyChanged("NoUsersStatus");
        }
    }
    private Guid _companyId = Guid.Empty;
    private string _companyName = "";

    private string _fileSyncRootDirectoryName = "";

    private string _fileSyncDirectoryName = "";

    private string _newCompanyName = "";

    private string _newFileSyncRootDirectoryName = "";

    private string _newFileSyncDirectoryName = "";
    private string _eulaAcceptedText = "";
    private string _noUsersStatus = "Loading...";
    private bool _disabled;
    /// <summary>
    /// Last expiry known to be stored on the server; compared with _vrExpiry when the licence popup
    /// closes.
    /// </summary>
    private long _vrExpiryOriginal;
    private long _vrExpiry;
    private bool _editingCompany = false;
    private DateTime _licensingModeDateTime = DateTime.Now;
    private VRLicensingModeEnum _vrLicensingMode;
    private bool _showEditVrLicensingPopup;
    private bool _showSavingChangesPopup;
    private bool _dataLoaded;
    private readonly DalbeZo.Views.MainWPF.TabbedView.FarmerDesktopUsageReport_TabNavigator _farmerDesktopUsageReportTabNavigator;

    /// <summary>
    /// Child view models receive App, CompanyID and TabbedView as they are when the load finishes,
    /// so a TabbedView assigned after that does not reach them.
    /// </summary>
    public void SetApp(CropRecordsApp app, Guid companyID)
    {
        App = app;
        GetFarmCompany(companyID);
    }

    /// <summary>
    /// All seven requests start before any is awaited, so they run concurrently. If any one throws,
    /// WhenAll faults before the results are copied out and every local stays null. The
    /// continuation runs on faulted tasks too: it then skips SetUserData, user and EULA handling,
    /// but still sets DataLoaded.
    /// </summary>
    private void GetFarmCompany(Guid companyID)
    {
        FarmManagementGetFarmCompanyResultDTO getFarmCompanyResult = null;
        AdminGetCertificationTypesResultDTO getCertificationTypesResult = null;
        GetCompanyCertificationsResultDTO getCompanyCertificationsResult = null;
        GetCFVStatus2ResultDTO climateFieldViewResult = null;
        GetJDStatus2ResultDTO johnDeereResult = null;
        GetCompanyUsersResultDTO companyUsersResult = null;
        GetCompanyEulaInformationResultDTO companyEulaResult = null;
        Task.Run(async () =>
        {
            Stopwatch sw = Stopwatch.StartNew();
            var getFarmCompanyTask = FarmManagementGetFarmCompanyRequest.FarmManagementGetFarmCompany(_srServerConnection, companyID);
            var getCertificationTypesTask = AdminGetCertificationTypesRequest.AdminGetCertificationTypes(_srServerConnection);
            var getCompanyCertificationsTask =
                GetCompanyCertificationsRequest.GetCompanyCertifications(_srServerConnection, companyID);
            var climateFieldViewTask = GetCFVStatus2Request.GetCFVStatus2(_srServerConnection, companyID);
            var johnDeereTask = GetJDStatus2Request.GetJDStatus2(_srServerConnection, companyID);
            var companyUsersTask = GetCompanyUsersRequest.GetCompanyUsers(_srServerConnection, companyID);
            var companyEulaTask = GetCompanyEulaInformationRequest.GetCompanyEulaInformationAsync(_srServerConnection, companyID);
            
            await Task.WhenAll(getFarmCompanyTask, getCertificationTypesTask, getCompanyCertificationsTask, climateFieldViewTask, johnDeereTask, companyUsersTask, companyEulaTask);

            getFarmCompanyResult = getFarmCompanyTask.Result;
            getCertificationTypesResult = getCertificationTypesTask.Result;
            getCompanyCertificationsResult = getCompanyCertificationsTask.Result;
            climateFieldViewResult = climateFieldViewTask.Result;
            johnDeereResult = johnDeereTask.Result;
            companyUsersResult = companyUsersTask.Result;
            companyEulaResult = companyEulaTask.Result;
            sw.Stop();
        }).ContinueWith(t =>
        {
            // SetUserData needs company details, certification types and company certifications;
            // the integration, user and EULA results are optional and are handled separately
            // below.
            if (getFarmCompanyResult != null && getCertificationTypesResult != null && getCompanyCertificationsResult != null)
            {
                if (getFarmCompanyResult.Errors == false && getCertificationTypesResult.Result != null && getCompanyCertificationsResult.Errors == false)
                {
                    FarmManagementGetFarmCompanyResultDTO syncSeasonFieldResult = getFarmCompanyResult;
                    ServerSync_Admin_GetCertificationTypes_Result_V1 certificationTypes =
                        getCertificationTypesResult.Result;
                    
                    var farmIntegrations = new List<string>();
                    // An integration is listed only when its status reports a valid token, and a
                    // null status counts as absent; with neither present, the single entry "None"
                    // is shown.
                    if (climateFieldViewResult is {ValidToken: true})
                    {
                        farmIntegrations.Add("Climate FieldView");
                    }

                    if (johnDeereResult is {ValidToken: true})
                    {
                        farmIntegrations.Add("John Deere");
                    }

                    if (farmIntegrations.Count == 0)
                    {
                        farmIntegrations.Add("None");
                    }
                    SetUserData(syncSeasonFieldResult, certificationTypes, getCompanyCertificationsResult, farmIntegrations);
                }
            }
            // Process user data
            ProcessCompanyUserResults(companyUsersResult);
            // Runs even when the company data failed, so the EULA text can appear without company
            // details.
            ProcessCompanyEulaInformation(companyEulaResult);
            DataLoaded = true;
        }, TaskScheduler.FromCurrentSynchronizationContext());
    }

    /// <summary>
    /// A null result leaves the previous text in place. An accepted record gives the version, the
    /// accepting user and the UTC time, with empty text standing in for a missing version or name;
    /// any other record gives "Not Accepted".
    /// </summary>
    private void ProcessCompanyEulaInformation(GetCompanyEulaInformationResultDTO companyEulaResult)
    {
        if (companyEulaResult == null)
        {
            return;
        }
        var companyEulaInformation = companyEulaResult.CompanyEulaInformation;
        if (companyEulaInformation is { HasAcceptedCurrentEula: true })
        {
            var EulaVersion = companyEulaInformation?.CurrentEula?.EulaVersion ?? "";
            var AcceptedBy = companyEulaInformation.AcceptedBy ?? "";
            // A tick value equal to DateTime.MinValue's stays MinValue. In both cases the time is
            // printed as stored, not converted to local, followed by the " utc" suffix.
            var acceptedDateUtcTimeStamp = companyEulaInformation.AcceptedDateUtcTicks != DateTime.MinValue.Ticks ? new DateTime(companyEulaInformation.AcceptedDateUtcTicks, DateTimeKind.Utc) : DateTime.MinValue;
            var AcceptedDateTimeStamp = acceptedDateUtcTimeStamp.ToString("MMM d, yyyy h:mmtt") + " utc";
            EulaAcceptedText = companyEulaInformation.HasAcceptedCurrentEula ? $"Accepted {EulaVersion} by {AcceptedBy} on {AcceptedDateTimeStamp}" : "Not Accepted";
        }
        else
        {
            EulaAcceptedText = "Not Accepted";
        }
    }

    /// <summary>
    /// Skips any user whose ContactID is already in Users, so a repeated load does not duplicate
    /// entries; existing users are never removed here.
    /// </summary>
    private void ProcessCompanyUserResults(GetCompanyUsersResultDTO companyUsersResult)
    {
        if (companyUsersResult != null)
        {
            foreach (var companyUser in companyUsersResult.Users)
            {
                if(Users.Any(cu => cu.ContactID == companyUser.ContactID))
                {
                    //already have this user
                    continue;
                }
                var companyUserVM = _serviceProvider.GetRequiredService<AdminFarmManagement_Grower_User_ViewModel>();
                companyUserVM.SetCompanyUser(companyUser);
                companyUserVM.TabbedView = TabbedView;
                Users.Add(companyUserVM);
            }

            if (companyUsersResult.Users.Count == 0)
            {
                // Handle empty users case
                NoUsersStatus = "No Users Found...";
            }
        }
    }

    /// <summary>
    /// Copies the company fields, then builds the child view models. Only Farms is cleared first;
    /// certification and integration entries are appended to whatever those lists already hold.
    /// </summary>
    private void SetUserData(FarmManagementGetFarmCompanyResultDTO growerData,
        ServerSync_Admin_GetCertificationTypes_Result_V1 certificationTypes,
        GetCompanyCertificationsResultDTO certificationData,
        List<string> integrations)
    {
        ShowSavingChangesPopup = false;
        CompanyName = growerData.CompanyName;
        FileSyncRootDirectoryName = growerData.FileSyncRootDirectoryName;
        FileSyncDirectoryName = growerData.FileSyncDirectoryName;
        HeaderText = CompanyName;

        CompanyID = growerData.CompanyID;
        Disabled = growerData.Disabled;

        // Goes through the setter so the licence string, mode and picker date are derived, then
        // that value becomes the baseline for detecting licence edits.
        VRExpiry = growerData.VRExpiry;
        _vrExpiryOriginal = VRExpiry;

        ViewModelBase_Manager.ClearBindingList(Farms);

        foreach (var growerDataSeasonField in growerData.FarmList)
        {
            var newSeasonField = _serviceProvider.GetRequiredService<AdminFarmManagement_Grower_Farm_ViewModel>();
            newSeasonField.TabbedView = TabbedView;
            // Each farm child is a fresh container instance and is given the app and company
            // before its data.
            newSeasonField.SetApp(App, CompanyID);
            newSeasonField.SetData(growerDataSeasonField);
            Farms.Add(newSeasonField);
        }

        foreach (var certificationType in certificationTypes.AdminCertificationTypes)
        {
            var certification = _serviceProvider.GetRequiredService<AdminFarmManagement_Grower_Certification_ViewModel>();
            certification.TabbedView = TabbedView;
            // Takes the first company certification with a matching type. Example: with types A
            // and B and a single "Certified" record for A, A shows "Certified" and B falls back to
            // "Uncertified".
            var cd = certificationData.CompanyCertifications.FirstOrDefault(x => x.CertificationType == certificationType.CertificationType);
            var value = cd == null ? "Uncertified" : cd.CertificationCategory;
            certification.SetApp(App, CompanyID, certificationType.CertificationType, certificationType.Description,
                value, this);
            Certifications.Add(certification);
        }

        foreach (var integrationString in integrations)
        {
            var integration = new AdminFarmManagement_Grower_Integration_ViewModel();
            integration.TabbedView = TabbedView;
            integration.IntegrationType = integrationString;
            Integrations.Add(integration);
        }
    }
    
    public ICommand FarmerDesktopUsageReportCommand
    {
        // A new command is built on every get. It does nothing while TabbedView is null; otherwise
        // it opens the usage report for this company through the injected navigator.
        get { return new DelegateCommand(() =>
        {
            if (TabbedView == null) return;

            _farmerDesktopUsageReportTabNavigator.DisplayFarmerDesktopUsageReport(TabbedView, _companyId, CompanyName);
        }); }
    }

    public ICommand EditVRLicensingCommand
    {
        get { return new DelegateCommand(() => ShowEditVRLicensingPopup = !ShowEditVRLicensingPopup); }
    }

    public ICommand EditCompanyCommand
    {
        get
        {
            // Copies the displayed values into the New* fields, whose setters filter the directory
            // names before the editor shows them.
            return new DelegateCommand(() =>
            {
                EditingCompany = true;
                NewCompanyName = CompanyName;
                NewFileSyncRootDirectoryName = FileSyncRootDirectoryName;
                NewFileSyncDirectoryName = FileSyncDirectoryName;
            });
        }
    }

    public ICommand SaveCompanyCommand
    {
        get
        {
            // Closes the editor at once, then sends the staged values. On success the displayed
            // fields take the values returned by the server, not the staged ones; a null or error
            // result leaves them unchanged and the staged values stay in the New* fields.
            return new DelegateCommand(() =>
            {
                EditingCompany = false;
                
                FarmManagementEditGrowerNameResultDTO result = null;

                Task.Run(async () =>
                {
                    result = await FarmManagementEditGrowerNameRequest.FarmManagementEditGrowerName(_srServerConnection, _companyId, NewCompanyName, NewFileSyncRootDirectoryName, NewFileSyncDirectoryName);
                }).ContinueWith(t =>
                {
                    if (result == null)
                    {
                        return;
                    }

                    if (result.Errors == true)
                    {
                        return;
                    }
                    
                    CompanyName = result.CompanyName;
                    FileSyncRootDirectoryName = result.FileSyncRootDirectoryName;
                    FileSyncDirectoryName = result.FileSyncDirectoryName;
                }, TaskScheduler.FromCurrentSynchronizationContext());
            });
        }
    }

    public ICommand CancelEditingCompanyCommand
    {
        get
        {
            // Only hides the editor; the staged values are overwritten the next time
            // EditCompanyCommand runs.
            return new DelegateCommand(() =>
            {
                EditingCompany = false;
            });
        }
    }

    public override void Dispose()
    {
        // Only Farms goes through ViewModelBase_Manager.ClearBindingList before base disposal; the
        // other child lists are left as they are.
        ViewModelBase_Manager.ClearBindingList(Farms);
        base.Dispose();
    }
}

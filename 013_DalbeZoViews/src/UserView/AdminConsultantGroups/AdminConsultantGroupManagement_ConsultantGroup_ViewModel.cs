/*
 * Loads one consultant group from the server and lets an admin view and edit it: its name and file
 * sync folders, licence expiry, two permission flags, price list, users, addresses, certifications
 * and test farm requests. SetApp or ReloadConsultantGroup runs GetConsultantGroup, which fetches
 * four results at once and, back on the UI thread, fills the properties and rebuilds the child
 * view model lists in setUserData. Most edits are pushed to the server as soon as the bound value
 * changes, or when a popup closes, and the shown value only moves to the saved one when the server
 * reply succeeds. The constructor registers for two message types and Dispose unregisters them, so
 * the two calls must stay paired.
 */
using DalbeZo.Messaging;
using CommunityToolkit.Mvvm.Input;
using DalbeZo.Views.Admin.AdminCompanyFarmSamplingAccess;
using DalbeZo.Views.Admin.AdminConsultantGroups.RemoveUsers;
using DalbeZo.Views.MainWPF.TabbedView;
using DalbeZo.Views.UserView.AdminUserManagement;
using CropRecordsClientDB;
using CropRecordsPCL;
using CropRecordsPCL.Helper;
using CropRecordsPCL.Models;
using CropRecordsPCL.ServerConnection;
using CropRecordsPCL.ServerConnection.PriceLists;
using CropRecordsPCL.Sync;
using CropRecordsWPF;
using Microsoft.Extensions.DependencyInjection;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace DalbeZo.Views.UserView.AdminConsultantGroups
{
    /// <summary>
    /// Transient view model that also handles contact-changed and user-removed messages sent
    /// through the dispatcher it registers with.
    /// </summary>
    [SRDITransient]
    public class AdminConsultantGroupManagement_ConsultantGroup_ViewModel : ViewModelBase, IMessageHandler<AdminUserManagement_ContactChangedMessage>, IMessageHandler<AdminConsultantGroupManagement_ConsultantGroup_UserRemovedMessage>
    {
        /// <summary>
        /// Opens the acres history view as a tab when this view is hosted in a TabbedView.
        /// </summary>
        readonly AdminConsultantGroupAcresHistory_View_TabNavigator _adminConsultantGroupAcresHistoryViewTabNavigator;
        readonly AdminConsultantGroupsAcres_View_TabNavigator _viewModelFactoryAdminConsultantGroupsAcresViewTabNavigator;
        /// <summary>
        /// Opens the user removal view for this group's CompanyID.
        /// </summary>
        readonly AdminConsultantGroupManagement_ConsultantGroup_RemoveUsers_TabNavigator _removeUsersTabNavigator;

        /// <summary>
        /// Server connection passed to every request this view model sends.
        /// </summary>
        MELLAREXServerConnection _srServerConnection;
        /// <summary>
        /// Passed to each user and test farm request child view model when the lists are rebuilt.
        /// </summary>
        ClientDeviceUser _clientDeviceUser;
        readonly IMessageDispatcher _messageDispatcher;
        readonly ICompanyPermissionsAsyncRepository _companyPermissionsAsyncRepository;
        /// <summary>
        /// Resolves child and popup view models; each GetRequiredService call here yields a
        /// separate instance for each row or window.
        /// </summary>
        readonly IServiceProvider _serviceProvider;
        /// <summary>
        /// Tells the base class which WPF view type to pair with this view model.
        /// </summary>
        public override Type WPFViewType()
        {
            return typeof(AdminConsultantGroupManagement_ConsultantGroup_WPF);
        }

        /// <summary>
        /// Set from the server data in setUserData before any child view model is created, because
        /// the children and every later request take this id.
        /// </summary>
        private Guid _companyId = Guid.Empty;
        public Guid CompanyID
        {
            get
            {
                return _companyId;
            }

            set
            {
                _companyId = value;
                RaisePropertyChanged("CompanyID");
            }
        }

        private string _companyName = "";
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

        private string _fileSyncRootDirectoryName = "";
        public string FileSyncRootDirectoryName
        {
            get
            {
                return _fileSyncRootDirectoryName;
            }

            set
            {
                _fileSyncRootDirectoryName = value;
                RaisePropertyChanged("FileSyncRootDirectoryName");
            }
        }

        private string _fileSyncDirectoryName = "";
        public string FileSyncDirectoryName
        {
            get
            {
                return _fileSyncDirectoryName;
            }

            set
            {
                _fileSyncDirectoryName = value;
                RaisePropertyChanged("FileSyncDirectoryName");
            }
        }

        private bool _disabled;
        public bool Disabled
        {
            get { return _disabled; }
            set
            {
                _disabled = value;
                RaisePropertyChanged("Disabled");
            }
        }

        /// <summary>
        /// Expiry value last loaded from or saved to the server; closing the licensing popup
        /// compares VRExpiry against it to decide whether a save is needed.
        /// </summary>
        private long _vrExpiryOriginal = 0;

        /// <summary>
        /// Encodes the licence state in one number: -1 means perpetual, 0 means unlicensed, and any
        /// other value is an expiry instant in UTC DateTime ticks.
        /// </summary>
        private long _vrExpiry = -1;
        /// <summary>
        /// Setting this also refreshes VRLicensingString and re-derives VRLicensingMode and
        /// LicensingModeDateTime through setLicensingEnum.
        /// </summary>
        public long VRExpiry
        {
            get { return _vrExpiry; }
            set
            {
                _vrExpiry = value;
                RaisePropertyChanged("VRExpiry");
                RaisePropertyChanged("VRLicensingString");
                setLicensingEnum();
            }
        }

        /// <summary>
        /// Bound flag that switches the farm sampling access section between view and edit mode;
        /// the edit and cancel commands below set it.
        /// </summary>
        private bool _editingFarmSamplingAccess;
        public bool EditingFarmSamplingAccess
        {
            get { return _editingFarmSamplingAccess; }
            set
            {
                _editingFarmSamplingAccess = value;
                RaisePropertyChanged("EditingFarmSamplingAccess");
            }
        }

        private bool _editingCompany;
        /// <summary>
        /// True while the name and folder edit fields are shown; EditCompanyCommand sets it and the
        /// save and cancel commands clear it.
        /// </summary>
        public bool EditingCompany
        {
            get
            {
                return _editingCompany;
            }

            set
            {
                _editingCompany = value;
                RaisePropertyChanged("EditingCompany");
            }
        }

        /// <summary>
        /// Edit buffers: EditCompanyCommand copies the current values in, and SaveCompanyCommand
        /// sends them to the server.
        /// </summary>
        private string _newCompanyName = "";
        public string NewCompanyName
        {
            get
            {
                return _newCompanyName;
            }

            set
            {
                _newCompanyName = value;
                RaisePropertyChanged("NewCompanyName");
            }
        }

        private string _newFileSyncRootDirectoryName = "";
        public string NewFileSyncRootDirectoryName
        {
            get
            {
                return _newFileSyncRootDirectoryName;
            }

            set
            {
                // Strips characters the helper rejects before storing, so the value sent on save
                // is already cleaned.
                _newFileSyncRootDirectoryName = FilePaths_Helper.RemoveInvalidCharactersFromFileSyncDirectoryName(value);
                RaisePropertyChanged("NewFileSyncRootDirectoryName");
            }
        }

        private string _newFileSyncDirectoryName = "";
        public string NewFileSyncDirectoryName
        {
            get
            {
                return _newFileSyncDirectoryName;
            }

            set
            {
                _newFileSyncDirectoryName = FilePaths_Helper.RemoveInvalidCharactersFromFileSyncDirectoryName(value);
                RaisePropertyChanged("NewFileSyncDirectoryName");
            }
        }

        /// <summary>
        /// Each get builds a new AsyncRelayCommand; the RxExportEnabled setter runs it as soon as
        /// the flag changes.
        /// </summary>
        public IAsyncRelayCommand SetRxExportEnabledCommand
        {
            get
            {
                return new AsyncRelayCommand(SetRxExportEnabled);
            }
        }
        /// <summary>
        /// Sends only the Rx export flag, with null in the TelveVex slot, and shows the loading
        /// state for the length of the request.
        /// </summary>
        private async Task SetRxExportEnabled()
        {
            Loading = true;
            await SetCompanyPermissions.SetCompanyPermissionsAsync(_srServerConnection, CompanyID, _rxExportEnabled, null);
            Loading = false;
        }

        public IAsyncRelayCommand SetTelveVexReportingEnabledCommand
        {
            get
            {
                return new AsyncRelayCommand(SetTelveVexReportingEnabled);
            }
        }
        /// <summary>
        /// Mirror of SetRxExportEnabled: sends only the TelveVex reporting flag and null for the Rx
        /// export slot.
        /// </summary>
        private async Task SetTelveVexReportingEnabled()
        {
            Loading = true;
            await SetCompanyPermissions.SetCompanyPermissionsAsync(_srServerConnection, CompanyID, null, _telveVexReportingEnabled);
            Loading = false;
        }

        /// <summary>
        /// Maps _vrExpiry to a mode: -1 gives Perpetual, 0 gives Unlicensed, anything else gives
        /// Expiry and also converts the ticks from UTC to local time for the date picker. A change
        /// notification for VRLicensingMode is only raised when the mode actually changes.
        /// </summary>
        void setLicensingEnum()
        {
            var vrLicensingMode = VRLicensingModeEnum.Unlicensed;

            if (_vrExpiry == -1)
            {
                vrLicensingMode = VRLicensingModeEnum.Perpetual;
            }
            else if (_vrExpiry == 0)
            {
                vrLicensingMode = VRLicensingModeEnum.Unlicensed;
            }
            else
            {
                vrLicensingMode = VRLicensingModeEnum.Expiry;

                // _vrExpiry holds UTC ticks, so the DateTime is built with Utc kind and converted
                // to local for display.
                var dateTimeUtc = new DateTime(_vrExpiry, DateTimeKind.Utc);

                var localDateTime = dateTimeUtc.ToLocalTime();

                _licensingModeDateTime = localDateTime;
                RaisePropertyChanged("LicensingModeDateTime");
            }

            if (_vrLicensingMode != vrLicensingMode)
            {
                _vrLicensingMode = vrLicensingMode;
                OnPropertyChanged("VRLicensingMode");
            }
        }

        /// <summary>
        /// Local date and time shown in the picker when the mode is Expiry.
        /// </summary>
        private DateTime _licensingModeDateTime = DateTime.Now;
        public DateTime LicensingModeDateTime
        {
            get
            {
                return _licensingModeDateTime;
            }

            // Writes the picked local time back into _vrExpiry as UTC ticks through the field, so
            // no VRExpiry notifications fire and VRLicensingString is only refreshed after a
            // successful save reassigns VRExpiry.
            set
            {
                _licensingModeDateTime = value;

                _vrExpiry = _licensingModeDateTime.ToUniversalTime().Ticks;
            }
        }

        /// <summary>
        /// Text summary of _vrExpiry, using the same -1 and 0 rules as setLicensingEnum; an expiry
        /// earlier than the current UTC time reads "Expired - " and a later one "Licenced - Expires
        /// ", each followed by the local date in "MMM d, yyyy" form.
        /// </summary>
        public string VRLicensingString
        {
            get
            {
                var result = "Unlicensed";

                if (_vrExpiry == -1)
                {
                    result = "Licensed - no expiry";
                }
                else if (_vrExpiry == 0)
                {
                    result = "Unlicensed";
                }
                else
                {
                    // If the ticks can't be turned into a DateTime the exception is swallowed and
                    // the text stays "Unlicensed".
                    try
                    {
                        var dateTimeUtc = new DateTime(_vrExpiry, DateTimeKind.Utc);

                        var localDateTime = dateTimeUtc.ToLocalTime();

                        var now = DateTime.UtcNow;

                        result = string.Format(dateTimeUtc < now ? "Expired - {0}" : "Licenced - Expires {0}", localDateTime.ToString("MMM d, yyyy"));
                    }
                    catch (Exception)
                    {

                    }
                }

                return result;
            }
        }

        VRLicensingModeEnum _vrLicensingMode = VRLicensingModeEnum.Unlicensed;
        /// <summary>
        /// Setting the mode from the UI rewrites _vrExpiry to match it: Expiry starts at the
        /// current time, Perpetual stores -1 and Unlicensed stores 0. Setting the same mode again
        /// changes nothing.
        /// </summary>
        public VRLicensingModeEnum VRLicensingMode
        {
            get
            {
                return _vrLicensingMode;
            }

            set
            {
                var vrLicensingMode = value;

                if (_vrLicensingMode != vrLicensingMode)
                {
                    _vrLicensingMode = vrLicensingMode;

                    if (_vrLicensingMode == VRLicensingModeEnum.Expiry)
                    {
                        _licensingModeDateTime = DateTime.Now;
                        // For example, choosing Expiry now stores the current local time converted
                        // to UTC ticks, so the picker and _vrExpiry start out describing the same
                        // instant.
                        _vrExpiry = _licensingModeDateTime.ToUniversalTime().Ticks;
                        OnPropertyChanged("LicensingModeDateTime");
                    }
                    else if (_vrLicensingMode == VRLicensingModeEnum.Perpetual)
                    {
                        _vrExpiry = -1;
                    }
                    else if (_vrLicensingMode == VRLicensingModeEnum.Unlicensed)
                    {
                        _vrExpiry = 0;
                    }

                    RaisePropertyChanged("VRLicensingMode");
                }
            }
        }

        private bool _showEditVrLicensingPopup;
        /// <summary>
        /// Toggled by EditVRLicensingCommand. Closing the popup is what saves the licence: if
        /// VRExpiry still equals the last loaded or saved value nothing is sent, otherwise the
        /// group is saved with the current name and expiry.
        /// </summary>
        public bool ShowEditVRLicensingPopup
        {
            get { return _showEditVrLicensingPopup; }
            set
            {
                // Cleared on every change so a saving popup left from an earlier action doesn't
                // stay up.
                ShowSavingChangesPopup = false;
                _showEditVrLicensingPopup = value;
                OnPropertyChanged("ShowEditVRLicensingPopup");
                if (_showEditVrLicensingPopup == false)
                {
                    if (_vrExpiryOriginal == VRExpiry)
                    {
                        return;
                    }
                    ConsultantGroupManagementEditConsultantGroupResultDTO result = null;
                    ShowSavingChangesPopup = true;
                    // The request runs on the thread pool and the continuation comes back on the
                    // UI synchronization context, where bound properties can be updated.
                    Task.Run(async () =>
                    {
                        result = await ConsultantGroupManagementEditConsultantGroupRequest.ConsultantGroupManagementEditConsultantGroup(_srServerConnection, _companyId, _companyName, _vrExpiry);
                    }).ContinueWith(new Action<Task>((t) =>
                    {
                        // Only a successful reply moves the baseline. After a failure the edited
                        // value stays in place, so it is sent again the next time the popup
                        // closes.
                        if (result != null && result.Errors == false)
                        {
                            _vrExpiryOriginal = VRExpiry;
                            // Assigning the value to itself re-runs the VRExpiry setter, which
                            // refreshes VRLicensingString and the mode from the saved ticks.
                            VRExpiry = _vrExpiry;
                        }
                        ShowSavingChangesPopup = false;
                    }), TaskScheduler.FromCurrentSynchronizationContext());
                }
            }
        }

        private bool _rxExportEnabled;
        public bool RxExportEnabled
        {
            get { return _rxExportEnabled; }
            set
            {
                // SetProperty returns true only when the value really changed, so the server write
                // runs once for each user toggle. setUserData writes the backing field directly so
                // that loading doesn't trigger a write.
                if (SetProperty(ref _rxExportEnabled, value))
                {
                    SetRxExportEnabledCommand.Execute(null);
                }
            }
        }

        private bool _telveVexReportingEnabled;
        public bool TelveVexReportingEnabled
        {
            get { return _telveVexReportingEnabled; }
            set
            {
                // Same rule as RxExportEnabled: a server write only on a real change, never while
                // loading.
                if (SetProperty(ref _telveVexReportingEnabled, value))
                {
                    SetTelveVexReportingEnabledCommand.Execute(null);
                }
            }
        }

        /// <summary>
        /// Bound flag for the "saving changes" popup shown while the licence or sampling access
        /// save is in progress.
        /// </summary>
        private bool _showSavingChangesPopup;
        public bool ShowSavingChangesPopup
        {
            get
            {
                return _showSavingChangesPopup;
            }
            set
            {
                _showSavingChangesPopup = value;
                OnPropertyChanged("ShowSavingChangesPopup");
            }
        }

        /// <summary>
        /// Rebuilt in place by setUserData rather than replaced, so the bound list instance stays
        /// the same for the view; the property has no setter.
        /// </summary>
        private BindingList<AdminConsultantGroupManagement_ConsultantGroup_User_ViewModel> _users = new BindingList<AdminConsultantGroupManagement_ConsultantGroup_User_ViewModel>();
        public BindingList<AdminConsultantGroupManagement_ConsultantGroup_User_ViewModel> Users
        {
            get
            {
                return _users;
            }
        }

        /// <summary>
        /// Replaced with a new instance on each load by InitializeCompanyFarmSamplingAccess.
        /// </summary>
        public AdminCompanyFarmSamplingAccess_ViewModel CompanyFarmSamplingAccess_ViewModel { get; set; }

        public BindingList<AdminConsultantGroupManagement_ConsultantGroup_Certification_ViewModel> Certifications { get; set; } = new BindingList<AdminConsultantGroupManagement_ConsultantGroup_Certification_ViewModel>();

        public BindingList<AdminConsultantGroupManagement_ConsultantGroup_Address_ViewModel> Addresses { get; set; } = new BindingList<AdminConsultantGroupManagement_ConsultantGroup_Address_ViewModel>();

        /// <summary>
        /// Shown only when the loaded group has at least one test farm request.
        /// </summary>
        private bool _showTestFarmRequestsSection;

        public bool ShowTestFarmRequestsSection
        {
            get { return _showTestFarmRequestsSection; }
            set
            {
                _showTestFarmRequestsSection = value;
                OnPropertyChanged("ShowTestFarmRequestsSection");
            }
        }

        public BindingList<AdminConsultantGroupManagement_ConsultantGroup_TestFarmRequest_ViewModel> CreateTestFarmRequests { get; set; } = new BindingList<AdminConsultantGroupManagement_ConsultantGroup_TestFarmRequest_ViewModel>();

        private ObservableCollection<InvoicePriceListDTO> _beldavioPriceLists { get; set; }
        public ObservableCollection<InvoicePriceListDTO> BeldavioPriceLists
        {
            get
            {
                return _beldavioPriceLists;
            }
            set
            {
                _beldavioPriceLists = value;
                RaisePropertyChanged("BeldavioPriceLists");
            }
        }

        /// <summary>
        /// Chosen price list. A change made from the UI is sent to the server, and the selection
        /// goes back to the previous list if that fails.
        /// </summary>
        private InvoicePriceListDTO _selectedPriceList;
        public InvoicePriceListDTO SelectedPriceList
        {
            get
            {
                return _selectedPriceList;
            }
            set
            {
                // Re-selecting the same instance does nothing, so no request is sent.
                if (_selectedPriceList == value)
                {
                    return;
                }

                // Kept so SetPriceList can restore it, for example going back from B to A when
                // setting B fails.
                var previousPriceList = _selectedPriceList;
                _selectedPriceList = value;

                // Started on the thread pool without awaiting it; SetPriceList moves its property
                // updates back to the UI thread itself.
                Task.Run(async () => await SetPriceList(previousPriceList));
            }
        }
        /// <summary>
        /// Starts true so the price list control shows as loading until GetPriceLists finishes.
        /// </summary>
        private bool _priceListsLoading = true;
        public bool PriceListsLoading
        {
            get
            {
                return _priceListsLoading;
            }
            set
            {
                _priceListsLoading = value;
                RaisePropertyChanged("PriceListsLoading");
            }
        }

        private string _eulaAcceptedText = "";
        public string EulaAcceptedText
        {
            get
            {
                return _eulaAcceptedText;
            }
            set
            {
                _eulaAcceptedText = value;
                RaisePropertyChanged("EulaAcceptedText");
            }
        }

        /// <summary>
        /// Dependencies come from the container. The two message handler registrations made here
        /// are removed in Dispose.
        /// </summary>
        public AdminConsultantGroupManagement_ConsultantGroup_ViewModel(ClientDeviceUser clientDeviceUser,
            MELLAREXServerConnection srServerConnection,
            IMessageDispatcher messageDispatcher,
            AdminConsultantGroupAcresHistory_View_TabNavigator adminConsultantGroupAcresHistoryViewTabNavigator,
            AdminConsultantGroupsAcres_View_TabNavigator viewModelFactoryAdminConsultantGroupsAcresViewTabNavigator,
            AdminConsultantGroupManagement_ConsultantGroup_RemoveUsers_TabNavigator removeUsersTabNavigator,
            IServiceProvider serviceProvider
            )
        {
            _clientDeviceUser = clientDeviceUser;
            _srServerConnection = srServerConnection;
            _messageDispatcher = messageDispatcher;
            _adminConsultantGroupAcresHistoryViewTabNavigator = adminConsultantGroupAcresHistoryViewTabNavigator;
            _viewModelFactoryAdminConsultantGroupsAcresViewTabNavigator = viewModelFactoryAdminConsultantGroupsAcresViewTabNavigator;
            _removeUsersTabNavigator = removeUsersTabNavigator;

            HeaderText = "Edit Consultant Group";

            _messageDispatcher.RegisterMessageHandler<AdminUserManagement_ContactChangedMessage>(this);
            _messageDispatcher.RegisterMessageHandler<AdminConsultantGroupManagement_ConsultantGroup_UserRemovedMessage>(this);

            _serviceProvider = serviceProvider;
        }

        /// <summary>
        /// Entry point after construction: stores the app and loads the group for companyID,
        /// showing the loading state until the data has been applied on the UI thread.
        /// </summary>
        public async Task SetApp(CropRecordsApp app, Guid companyID)
        {
            Loading = true;

            App = app;

            await GetConsultantGroup(companyID);

            Loading = false;
        }

        /// <summary>
        /// Starts the group, certification type, company certification and EULA requests together
        /// and waits for all four. The continuation is awaited as well, so callers only go on once
        /// the UI has been updated.
        /// </summary>
        private async Task GetConsultantGroup(Guid companyID)
        {
            ConsultantGroupManagementGetConsultantGroupResultDTO result = null;
            AdminGetCertificationTypesResultDTO? getCertificationTypesResult = null;
            GetCompanyCertificationsResultDTO? getCompanyCertificationsResult = null;
            GetCompanyEulaInformationResultDTO? companyEulaResult = null;
            await Task.Run(async () =>
            {
                var getResultTask = ConsultantGroupManagementGetConsultantGroupRequest.ConsultantGroupManagementGetConsultantGroup(_srServerConnection, companyID);
                var getCertificationTypesResultTask = AdminGetCertificationTypesRequest.AdminGetCertificationTypes(_srServerConnection);
                var getCompanyCertificationsResultTask = GetCompanyCertificationsRequest.GetCompanyCertifications(_srServerConnection, companyID);
                var companyEulaResultTask = GetCompanyEulaInformationRequest.GetCompanyEulaInformationAsync(_srServerConnection, companyID);

                await Task.WhenAll(getResultTask, getCertificationTypesResultTask, getCompanyCertificationsResultTask, companyEulaResultTask);
                result = getResultTask.Result;
                getCertificationTypesResult = getCertificationTypesResultTask.Result;
                getCompanyCertificationsResult = getCompanyCertificationsResultTask.Result;
                companyEulaResult = companyEulaResultTask.Result;

            }).ContinueWith(new Action<Task>((t) =>
            {
                // The group, the certification types and the company certifications must all be
                // present and without errors before anything is applied; a failure in any one
                // leaves the earlier data shown.
                if (result != null && getCertificationTypesResult != null && getCompanyCertificationsResult != null &&
                        result.Errors == false && getCertificationTypesResult.Result != null && getCompanyCertificationsResult.Errors == false)
                {
                    var certificationTypes = getCertificationTypesResult.Result;

                    setUserData(result, certificationTypes, getCompanyCertificationsResult);

                    // Not awaited, so price lists keep loading after the rest of the page is
                    // filled.
                    GetPriceLists();
                }

                // EULA text is processed whether or not the other three requests succeeded; a null
                // result leaves the earlier text.
                ProcessCompanyEulaInformation(companyEulaResult);
            }), TaskScheduler.FromCurrentSynchronizationContext());
        }

        /// <summary>
        /// Builds the EULA status line, "Accepted {version} by {name} on {date} utc" or "Not
        /// Accepted"; a null result leaves the text unchanged.
        /// </summary>
        private void ProcessCompanyEulaInformation(GetCompanyEulaInformationResultDTO? companyEulaResult)
        {
            if (companyEulaResult == null)
            {
                return;
            }

            var companyEulaInformation = companyEulaResult.CompanyEulaInformation;

            if (companyEulaInformation != null && companyEulaInformation.HasAcceptedCurrentEula)
            {
                var eulaVersion = companyEulaInformation?.CurrentEula?.EulaVersion ?? "";
                var acceptedBy = companyEulaInformation.AcceptedBy ?? "";
                // Ticks equal to DateTime.MinValue mean no date was recorded, and
                // DateTime.MinValue is then shown as is.
                var acceptedDateUtc = companyEulaInformation.AcceptedDateUtcTicks != DateTime.MinValue.Ticks ? new DateTime(companyEulaInformation.AcceptedDateUtcTicks, DateTimeKind.Utc) : DateTime.MinValue;

                var acceptedDateDisplayValue = acceptedDateUtc.ToString("MMM d, yyyy h:mmtt") + " utc";

                EulaAcceptedText = companyEulaInformation.HasAcceptedCurrentEula ? $"Accepted {eulaVersion} by {acceptedBy} on {acceptedDateDisplayValue}" : "Not Accepted";
            }
            else
            {
                EulaAcceptedText = "Not Accepted";
            }
        }

        /// <summary>
        /// Loads the group's current price list and the full list of Beldavio price lists, then
        /// selects the matching entry by InvoicePriceListId.
        /// </summary>
        private async Task GetPriceLists()
        {
            CropRecordsPCL.ServerConnection.InvoicesServerRequests.PriceLists.GetPriceListResultDTO? currentPriceList = await PriceListServerRequests.GetBeldavioPriceListForPartner(_srServerConnection, CompanyID);
            var beldavioPriceLists = await PriceListServerRequests.GetBeldavioPriceLists(_srServerConnection);

            // The list instance is replaced, so the selection has to be found again in the new
            // items instead of reusing the returned object.
            BeldavioPriceLists = new ObservableCollection<InvoicePriceListDTO>(beldavioPriceLists.PriceLists);

            if (currentPriceList.PriceList != null)
            {
                // Writes the field rather than SelectedPriceList so that showing the current
                // server value doesn't send it back to the server; with no match the selection
                // becomes null.
                _selectedPriceList = BeldavioPriceLists.FirstOrDefault(x => x.InvoicePriceListId == currentPriceList.PriceList.InvoicePriceListId);
                RaisePropertyChanged("SelectedPriceList");
            }
            PriceListsLoading = false;
        }

        /// <summary>
        /// Sends the selection made in SelectedPriceList to the server and returns whether the
        /// server reply names that same list.
        /// </summary>
        private async Task<bool> SetPriceList(InvoicePriceListDTO previousPriceList)
        {
            RunOnUIThread(() =>
            {
                PriceListsLoading = true;
            });

            // Read once into a local so the request and the success check both use the same
            // selection, even if the field changes while awaiting.
            var selectedPriceList = _selectedPriceList;

            // A null selection sends no request and counts as a failure, so the previous list is
            // restored.
            var result = selectedPriceList == null ? null : await PriceListServerRequests.SetBeldavioPriceListForPartner(_srServerConnection, CompanyID, selectedPriceList.InvoicePriceListId);

            // Success requires the reply to carry a price list with the requested id; a missing or
            // different id counts as a failure.
            var isSuccessful = result != null && result.PriceList != null && result.PriceList.InvoicePriceListId == selectedPriceList.InvoicePriceListId;

            RunOnUIThread(() =>
            {
                if (isSuccessful == false)
                {
                    _selectedPriceList = previousPriceList;
                }

                // Raised in both cases so the control either confirms the new list or shows the
                // restored one.
                RaisePropertyChanged("SelectedPriceList");

                PriceListsLoading = false;
            });

            return isSuccessful;
        } 

        /// <summary>
        /// Applies the loaded group to the page in a set order. CompanyID and CompanyName are set
        /// before the sampling access and child view models are created, because those take
        /// _companyId. Each child list is cleared before it is refilled, so reloading doesn't add
        /// duplicate rows.
        /// </summary>
        private void setUserData(ConsultantGroupManagementGetConsultantGroupResultDTO consultantGroupData, CropRecordsPCL.Sync.ServerSync_Admin_GetCertificationTypes_Result_V1 certificationTypes, GetCompanyCertificationsResultDTO certificationData)
        {
            ShowSavingChangesPopup = false;

            CompanyName = consultantGroupData.CompanyName;
            FileSyncRootDirectoryName = consultantGroupData.FileSyncRootDirectoryName;
            FileSyncDirectoryName = consultantGroupData.FileSyncDirectoryName;

            CompanyID = consultantGroupData.CompanyID;
            Disabled = consultantGroupData.Disabled;
            VRExpiry = consultantGroupData.VRExpiry;
            // Taken right after VRExpiry is set, so closing the licensing popup without edits
            // sends nothing.
            _vrExpiryOriginal = VRExpiry;
            // Backing fields are written directly so loading doesn't fire the setters, which would
            // write the values back to the server; the two notifications below update the
            // bindings.
            _rxExportEnabled = consultantGroupData.RxExportEnabled;
            _telveVexReportingEnabled = consultantGroupData.TelveVexReportingEnabled;

            RaisePropertyChanged("RxExportEnabled");
            RaisePropertyChanged("TelveVexReportingEnabled");

            ViewModelBase_Manager.ClearBindingList(Users);

            InitializeCompanyFarmSamplingAccess();

            foreach (var user in consultantGroupData.UserList)
            {
                var viewModel = _serviceProvider.GetRequiredService<AdminConsultantGroupManagement_ConsultantGroup_User_ViewModel>();

                viewModel.TabbedView = TabbedView;
                viewModel.SetApp(App, _clientDeviceUser, user);
                Users.Add(viewModel);
            }

            // Users are sorted after all of them are added, so the server order isn't kept.
            CropRecordsWPF.Helper.BindingListHelper.Sort(Users);

            ViewModelBase_Manager.ClearBindingList(Addresses);

            foreach (var townBoundary in consultantGroupData.Addresses)
            {
                var viewModel = _serviceProvider.GetRequiredService<AdminConsultantGroupManagement_ConsultantGroup_Address_ViewModel>();

                viewModel.TabbedView = TabbedView;
                // Each address receives this view model, which exposes RemoveConsultantAddress.
                viewModel.SetApp(App, _companyId, townBoundary, this);
                Addresses.Add(viewModel);
            }

            ViewModelBase_Manager.ClearBindingList(Certifications);

            // One row is built for every known certification type, not just the company's. A type
            // with no matching company certification is shown as "Uncertified".
            foreach (var certificationType in certificationTypes.AdminCertificationTypes)
            {
                var viewModel = _serviceProvider.GetRequiredService<AdminConsultantGroupManagement_ConsultantGroup_Certification_ViewModel>();

                viewModel.TabbedView = TabbedView;

                var certification = certificationData.CompanyCertifications.FirstOrDefault(x => x.CertificationType == certificationType.CertificationType);
                var certificationCategory = certification == null ? "Uncertified" : certification.CertificationCategory;
                viewModel.SetApp(App, _companyId, certificationType.CertificationType, certificationType.Description, certificationCategory, this);
                Certifications.Add(viewModel);
            }

            ViewModelBase_Manager.ClearBindingList(CreateTestFarmRequests);

            foreach (var testFarmRequest in consultantGroupData.TestFarmRequests)
            {
                var viewModel = _serviceProvider.GetRequiredService<AdminConsultantGroupManagement_ConsultantGroup_TestFarmRequest_ViewModel>();

                viewModel.SetApp(App, _clientDeviceUser, _companyId, testFarmRequest);
                CreateTestFarmRequests.Add(viewModel);
            }

            ShowTestFarmRequestsSection = CreateTestFarmRequests.Count > 0;
        }

        /// <summary>
        /// Builds a new sampling access view model for the current company and raises the change by
        /// hand, because the property is an auto-property with no notification.
        /// </summary>
        private void InitializeCompanyFarmSamplingAccess()
        {
            var companyFarmSamplingAccess_ViewModel = _serviceProvider.GetRequiredService<AdminCompanyFarmSamplingAccess_ViewModel>();
            companyFarmSamplingAccess_ViewModel.SetApp(App, _companyId, CompanyName);

            CompanyFarmSamplingAccess_ViewModel = companyFarmSamplingAccess_ViewModel;
            RaisePropertyChanged("CompanyFarmSamplingAccess_ViewModel");
        }

        /// <summary>
        /// Removes an address row from the bound list; a row that isn't in the list is ignored.
        /// </summary>
        internal void RemoveConsultantAddress(AdminConsultantGroupManagement_ConsultantGroup_Address_ViewModel address_ViewModelToRemove)
        {
            if (Addresses.Contains(address_ViewModelToRemove))
            {
                Addresses.Remove(address_ViewModelToRemove);
            }
        }

        /// <summary>
        /// Opens the add consultant window and hands it this view model through SetData. Nothing
        /// happens if no app is set yet.
        /// </summary>
        public ICommand AddConsultantCommand
        {
            get
            {
                return new DelegateCommand(async () =>
                {
                    if (App == null)
                    {
                        return;
                    }

                    var viewModel = _serviceProvider.GetRequiredService<AdminConsultantGroupManagement_AddConsultant_ViewModel>();

                    viewModel.SetData(this);
                    App.DisplayWPFWindow(null, "Add Consultant", ResizeMode.NoResize, new AdminConsultantGroupManagement_AddConsultant_WPF(), viewModel);
                });
            }
        }

        /// <summary>
        /// Loads the group again for the current CompanyID, showing the loading state while it
        /// runs.
        /// </summary>
        public async Task ReloadConsultantGroup()
        {
            Loading = true;
            await GetConsultantGroup(CompanyID);
            Loading = false;
        }

        /// <summary>
        /// Flips the popup flag; closing the popup this way runs the save logic in the
        /// ShowEditVRLicensingPopup setter.
        /// </summary>
        public ICommand EditVRLicensingCommand
        {
            get
            {
                return new DelegateCommand(async () =>
                {
                    ShowEditVRLicensingPopup = !ShowEditVRLicensingPopup;
                });
            }
        }
        /// <summary>
        /// Opens statistics as a tab when hosted in a TabbedView; otherwise opens a separate
        /// resizable window sized 1000 by 600 with its own statistics menu view model.
        /// </summary>
        public ICommand ViewStatisticsCommand
        {
            get
            {
                return new DelegateCommand(async () =>
                {
                    if (App == null)
                    {
                        return;
                    }

                    if (TabbedView != null)
                    {
                        _adminConsultantGroupAcresHistoryViewTabNavigator.Display_AdminConsultantGroupAcresHistory_View(TabbedView, CompanyID, CompanyName);
                    }
                    else
                    {
                        var viewModel = _serviceProvider.GetRequiredService<AdminConsultantGroupStatisticsMenu_ViewModel>();

                        viewModel.SetApp(App, CompanyID, CompanyName);
                        App.DisplayWPFTabbedWindow(false, "Consultant Group Statistics", ResizeMode.CanResizeWithGrip, viewModel, 1000, 600, null, null, null, false);
                    }
                });
            }
        }

        public ICommand ViewInvoiceAcresCommand
        {
            get
            {
                return new DelegateCommand(async () =>
                {
                    _viewModelFactoryAdminConsultantGroupsAcresViewTabNavigator.Display_AdminConsultantGroupsAcres_View(TabbedView, _companyId, _companyName);
                });
            }
        }

        /// <summary>
        /// Appends a new address row with no address data, already in edit mode, for the current
        /// company.
        /// </summary>
        public ICommand AddAddressCommand
        {
            get
            {
                return new DelegateCommand(async () =>
                {
                    var adminConsultantGroupCompanyAddressViewModel = _serviceProvider.GetRequiredService<AdminConsultantGroupManagement_ConsultantGroup_Address_ViewModel>();

                    adminConsultantGroupCompanyAddressViewModel.TabbedView = TabbedView;
                    adminConsultantGroupCompanyAddressViewModel.SetApp(App, _companyId, null, this);
                    adminConsultantGroupCompanyAddressViewModel.IsBeingEdited = true;
                    Addresses.Add(adminConsultantGroupCompanyAddressViewModel);
                });
            }
        }

        public ICommand RefreshButtonCommand
        {
            get
            {
                return new DelegateCommand(async () =>
                {
                    await ReloadConsultantGroup();
                });
            }
        }

        /// <summary>
        /// Fills the edit buffers from the current values before edit mode shows them; the folder
        /// values pass through the same character cleaning in the setters.
        /// </summary>
        public ICommand EditCompanyCommand
        {
            get
            {
                return new DelegateCommand(() =>
                {
                    EditingCompany = true;
                    NewCompanyName = CompanyName;
                    NewFileSyncRootDirectoryName = FileSyncRootDirectoryName;
                    NewFileSyncDirectoryName = FileSyncDirectoryName;
                });
            }
        }

        /// <summary>
        /// Leaves edit mode at once and sends the edit buffers. The shown name and folders only
        /// change to the values in the server reply, so after a null or error reply the old values
        /// stay.
        /// </summary>
        public ICommand SaveCompanyCommand
        {
            get
            {
                return new DelegateCommand(() =>
                {
                    EditingCompany = false;
                    ConsultantGroupManagementEditConsultantGroupNameResultDTO result = null;

                    Task.Run(async () =>
                    {
                        result = await ConsultantGroupManagementEditConsultantGroupNameRequest.ConsultantGroupManagementEditConsultantGroupName(_srServerConnection, _companyId, NewCompanyName, NewFileSyncRootDirectoryName, NewFileSyncDirectoryName);
                    }).ContinueWith(new Action<Task>((t) =>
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
                    }), TaskScheduler.FromCurrentSynchronizationContext());
                });
            }
        }

        /// <summary>
        /// Leaves edit mode without sending anything; the buffers are filled again the next time
        /// editing starts.
        /// </summary>
        public ICommand CancelEditingCompanyCommand
        {
            get
            {
                return new DelegateCommand(() =>
                {
                    EditingCompany = false;
                });
            }
        }

        public ICommand RemoveUsersCommand
        {
            get
            {
                return new DelegateCommand(RemoveUsers);
            }
        }

        /// <summary>
        /// Opens the user removal view for this group; a removal there is reported back through the
        /// user-removed message handled below.
        /// </summary>
        void RemoveUsers()
        {
            _removeUsersTabNavigator.DisplayAdminConsultantGroupManagement_UserRemoval(TabbedView, CompanyID);
        }

        /// <summary>
        /// Shows the saving popup around the sampling access save; does nothing if no sampling
        /// access view model has been created yet.
        /// </summary>
        public ICommand SaveCompanySampleAccessCommand
        {
            get
            {
                return new DelegateCommand(async () =>
                {
                    if (CompanyFarmSamplingAccess_ViewModel == null)
                    {
                        return;
                    }

                    ShowSavingChangesPopup = true;

                    await CompanyFarmSamplingAccess_ViewModel.SaveCompanyFarmSamplingAccess();

                    ShowSavingChangesPopup = false;
                });
            }
        }

        public ICommand EditCompanySampleAccessCommand
        {
            get
            {
                return new DelegateCommand(() =>
                {
                    EditingFarmSamplingAccess = true;
                });
            }
        }
        public ICommand CancelEditingCompanySampleAccessCommand
        {
            get
            {
                return new DelegateCommand(() =>
                {
                    EditingFarmSamplingAccess = false;
                });
            }
        }

        /// <summary>
        /// Clears the child lists and price lists, then unregisters the two handlers added in the
        /// constructor before the base class clean-up.
        /// </summary>
        public override void Dispose()
        {
            ViewModelBase_Manager.ClearBindingList(Users);
            ViewModelBase_Manager.ClearBindingList(CreateTestFarmRequests);
            ViewModelBase_Manager.ClearBindingList(Addresses);
            ViewModelBase_Manager.ClearObservableCollection(BeldavioPriceLists);

            _messageDispatcher.UnregisterMessageHandler<AdminUserManagement_ContactChangedMessage>(this);
            _messageDispatcher.UnregisterMessageHandler<AdminConsultantGroupManagement_ConsultantGroup_UserRemovedMessage>(this);

            base.Dispose();
        }

        public void HandleMessage(AdminUserManagement_ContactChangedMessage message)
        {
        }

        /// <summary>
        /// Finds the first user whose UserName matches and marks it as deleted instead of removing
        /// the row; a name that matches no row is ignored.
        /// </summary>
        public void HandleMessage(AdminConsultantGroupManagement_ConsultantGroup_UserRemovedMessage message)
        {
            var user = Users.FirstOrDefault(u => u.UserName == message.UserName);

            if (user == null)
            {
                return;
            }

            user.DeletionStatus = "deleted";
        }
    }
}

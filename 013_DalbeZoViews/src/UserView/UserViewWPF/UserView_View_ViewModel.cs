/*
 * Backs the user home screen. It holds the signed-in user's name, company and admin flags, a
 * sorted and searchable list of farm view models, and commands that open other screens in tabbed
 * windows. The constructor only stores dependencies. SetApp must run next, because it sets App,
 * copies the user's details, builds the farm list and sets the flags that the commands and event
 * handlers rely on. GetFarms reconciles Farms with the user's farm list items, and farm, farm
 * contact and farm subscriber events rerun it. Sync-complete and company permission events rerun
 * all of SetApp. Search text flows to each farm through FilterFarms.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows.Input;
using DalbeZo.Views.SoilTests.SoilTestMenu;
using DalbeZo.Views.UserView.AdminMenu;
using DalbeZo.Views.UserView.CompanySettings;
using DalbeZo.Views.UserView.UserEditPassword;
using DalbeZo.Views.UserView.UserSettings;
using DalbeZo.Views.UserView.User_FileSync_View;
using DalbeZo.Views.Notifications;
using CropRecordsClientDB;
using CropRecordsPCL.Models.FileSync;
using DalbeZo.Views.MainWPF;
using DalbeZo.Views.MainWPF.TabbedView;
using DalbeZo.Views.ElnoRex.ElnoRexConnect;
using Microsoft.Extensions.DependencyInjection;
using DalbeZo.Views.UserView.User_AddEditFarms;
using DalbeZo.Views.EditDropDowns;
using DalbeZo.Views.LorbeBex.UserLorbeBexes;
using System.Windows.Threading;
using NetTopologySuite.Geometries;
using static System.Windows.Forms.VisualStyles.VisualStyleElement;
using CropRecordsWPF;
using Newtonsoft.Json;
using DalbeZo.Views.LorbeBex.LorbeBexConnect;
using DalbeZo.Views.ElnoRex;
using System.IO;
using System.Windows.Forms;
using System.Windows;
using CropRecordsPCL;
using CropRecordsPCL.Models;
using System.Windows.Input.StylusPlugIns;
using System.Drawing.Printing;
using DalbeZo.Views.SoilSampling.CompanySoilSamplingStatsScreen;
using CropRecordsWPF.Helper;

namespace DalbeZo.Views.UserView.UserViewWPF
{
    /// <summary>
    /// FileSyncCommand is built once and cached in _fileSyncCommand. Every other command property
    /// builds a new command object each time it is read, so each farm view model created in
    /// GetFarms gets its own FarmPressedCommand and FarmPressed2Command instances.
    /// </summary>
    [SRDITransient]
    public class UserView_View_ViewModel : ViewModelBase
    {
        private readonly IFileSyncSettingRepository _fileSyncSettingRepository;
        private readonly IFarmRepository _farmRepositoryDesktop;
        /// <summary>
        /// Resolves most screens' view models. SyncCommand, UserElnoRexsCommand and the report, 3D
        /// viewer and soil sampling statistics commands resolve from
        /// _clientDeviceUser.CurrentUser.ServiceProvider instead, and they do nothing when that
        /// provider is null.
        /// </summary>
        private readonly IServiceProvider _serviceProvider;
        private readonly CompanySettingsView_TabNavigator _companySettingsViewTabNavigator;
        /// <summary>
        /// Copied from the user's Contact in SetApp. Until then it is null, so the farm contact and
        /// company permission handlers ignore every event.
        /// </summary>
        private Contact _contact;
        private ClientDeviceUser _clientDeviceUser;
        private bool _adminSectionVisible;
        private string _userName = "";
        private string _companyName = "";
        private bool _isAdministrator;

        private int _soilSampleNotificationDays = 6;

        public string UserName
        {
            get { return _userName; }
            set
            {
                _userName = value;
                this.RaisePropertyChanged(nameof(UserName));
            }
        }

        public string CompanyName
        {
            get { return _companyName; }
            set
            {
                _companyName = value;
                this.RaisePropertyChanged(nameof(CompanyName));
            }
        }

        /// <summary>
        /// Bound list of farm entries. GetFarms adds an entry only when no entry with the same
        /// FarmID exists, and drops entries whose FarmID is no longer returned. Dispose clears the
        /// list through ViewModelBase_Manager.
        /// </summary>
        public BindingList<UserView_Farm_ViewModel> Farms { get; set; } = new BindingList<UserView_Farm_ViewModel>();

        public bool AdminSectionVisible
        {
            get { return _adminSectionVisible; }
            set
            {
                _adminSectionVisible = value;
                this.RaisePropertyChanged(nameof(AdminSectionVisible));
            }
        }

        public bool IsAdministrator
        {
            get { return _isAdministrator; }
            set
            {
                _isAdministrator = value;
                this.RaisePropertyChanged(nameof(IsAdministrator));
            }
        }

        /// <summary>
        /// Empty by default. FilterFarms hands this text to every farm view model, including ones
        /// that GetFarms adds later.
        /// </summary>
        private string _farmsSearchText = "";

        /// <summary>
        /// Only stores the injected services and the user. Nothing is loaded and App is not set
        /// until SetApp is called, so commands and event handlers must not run before then.
        /// </summary>
        public UserView_View_ViewModel(
            ClientDeviceUser clientDeviceUser,
            IFileSyncSettingRepository fileSyncSettingRepository,
            IFarmRepository farmRepositoryDesktop,
            IServiceProvider serviceProvider,
            CompanySettingsView_TabNavigator companySettingsViewTabNavigator

            )
        {
            _clientDeviceUser = clientDeviceUser;
            _fileSyncSettingRepository = fileSyncSettingRepository;
            _farmRepositoryDesktop = farmRepositoryDesktop;
            _serviceProvider = serviceProvider;
            _companySettingsViewTabNavigator = companySettingsViewTabNavigator;
        }

        /// <summary>
        /// App is set first because GetFarms passes it to each new farm view model's SetFarm, and
        /// all commands and handlers reach through it. The sync-complete and company permission
        /// handlers rerun this whole method, which refreshes the name, company, threshold, farms
        /// and flags together.
        /// </summary>
        public void SetApp(CropRecordsApp app)
        {
            App = app;

            _contact = _clientDeviceUser.Contact;
            // Reads _clientDeviceUser directly, so the user passed to the constructor must not be
            // null. CompanyName becomes empty when the contact or its company is missing.
            UserName = _clientDeviceUser.UserName;
            CompanyName = _clientDeviceUser?.Contact?.Company?.CompanyName ?? "";

            // Uses the company's threshold when the contact, company and threshold are all
            // present; otherwise it uses the default of 6 days.
            _soilSampleNotificationDays = _clientDeviceUser?.Contact?.Company?.SoilSamplingNotificationDaysThreshold ?? 6;

            GetFarms();

            // The admin section shows for administrators and also for non-administrators with some
            // edit-dropdowns permission. IsAdministrator is true only for actual administrators,
            // so a non-admin dropdown editor gets true here and false below.
            AdminSectionVisible = _clientDeviceUser.IsAdministrator || _clientDeviceUser.HasSomeEditDropDownsPermission;
            IsAdministrator = _clientDeviceUser.IsAdministrator;
        }

        /// <summary>
        /// Reconciles Farms in place with the list from ClientDeviceUserManager.FarmListItems
        /// instead of rebuilding it, so existing farm view models and their bindings survive a
        /// refresh. Example: Farms holds A and B, and the query returns B and C, with C not
        /// deleted. C is added, A is removed and B is kept; the list is then sorted and filtered.
        /// </summary>
        private void GetFarms()
        {
            List<FarmListItem> dbFarmList = ClientDeviceUserManager.FarmListItems(_clientDeviceUser, true, false);

            foreach (FarmListItem farmListItem in dbFarmList)
            {
                // Deleted farms are skipped when adding. The removal pass below looks only at
                // whether a FarmID appears in the returned list.
                if (farmListItem.Farm.Deleted)
                    continue;
                if (!Farms.Any(t => t.FarmID == farmListItem.Farm.FarmID))
                {
                    //add it here
                    UserView_Farm_ViewModel farmVM = new UserView_Farm_ViewModel();
                    // Wires the new entry's two edit commands to this view model's farm navigation
                    // commands, then hands it App and its list item.
                    farmVM.OnEditButtonPressedCommand = FarmPressedCommand;
                    farmVM.OnEditButtonPressed2Command = FarmPressed2Command;
                    farmVM.SetFarm(App, farmListItem);
                    Farms.Add(farmVM);
                }
            }

            // Removals are collected first because removing from Farms while enumerating it would
            // make the enumerator throw InvalidOperationException.
            List<UserView_Farm_ViewModel> itemsToRemove = new();
            foreach (UserView_Farm_ViewModel farmVM in Farms)
            {
                if (!dbFarmList.Any(t => t.Farm.FarmID == farmVM.FarmID))
                {
                    itemsToRemove.Add(farmVM);
                }
            }

            foreach (UserView_Farm_ViewModel item in itemsToRemove)
            {
                Farms.Remove(item);
            }

            try
            {
                // OverdueSoilSamples is reset to false on every reload. Any exception from the
                // assignment or its change notification is written to the console, and the load
                // continues.
                OverdueSoilSamples = false;
            }
            catch (Exception e)
            {
                Console.WriteLine(e);
            }

            // Sorting runs after all adds and removes. Filtering runs last so that newly added
            // farms also get the current search text.
            BindingListHelper.Sort(Farms);
            FilterFarms();
        }

        public string FarmsSearchText
        {
            get { return _farmsSearchText; }
            set
            {
                _farmsSearchText = value;
                RaisePropertyChanged(nameof(FarmsSearchText));
                // Every change, including clearing through ClearFarmsSearchTextCommand, notifies
                // the binding and immediately reapplies the filter to every farm.
                FilterFarms();
            }
        }

        /// <summary>
        /// Passes the raw search text to each farm view model's Filter. Farms itself is not
        /// changed, so membership and sort order stay as GetFarms left them.
        /// </summary>
        void FilterFarms()
        {
            foreach (UserView_Farm_ViewModel farm in Farms)
            {
                farm.Filter(_farmsSearchText);
            }
        }

        public ICommand NotificationsCommand
        {
            get
            {
                // Resolves a fresh Notifications_ViewModel, loads it with App and the user, hides
                // its tab close button, and shows it in a 1000 by 700 tabbed window.
                return new DelegateCommand(async () =>
                {
                    var viewModel = _serviceProvider.GetRequiredService<Notifications_ViewModel>();
                    viewModel.Load(App, _clientDeviceUser);
                    viewModel.ShowTabCloseButton = false;
                    App.DisplayWPFTabbedWindow(true, "Notifications", ResizeMode.CanMinimize, viewModel, 1000, 700);

                });
            }
        }

        public ICommand MessagingCommand
        {
            get
            {
                return new DelegateCommand(() => 
                {

                    DisplayMessagingPopup();

                });
            }
        }

        public ICommand SyncCommand
        {
            get
            {
                return new DelegateCommand(async () =>
                {
                    // Navigation state is saved before the scoped provider is checked. It is
                    // therefore saved even when the command returns without opening the Sync
                    // window.
                    App.SaveNavigationState();

                    var scopedServices = _clientDeviceUser.CurrentUser?.ServiceProvider;
                    if
                    (
                        scopedServices == null
                    )
                    {
                        return;
                    }

                    var viewModel = scopedServices.GetRequiredService<SyncView_ViewModel>();
                    viewModel.SetApp(false);                  
                    viewModel.ShowTabCloseButton = false;
                    App.DisplayWPFTabbedWindow(true, "Sync", ResizeMode.CanMinimize, viewModel, 1000, 700);
                });
            }

        }

        public ICommand ScoutFieldCommand
        {
            get
            {
                return new DelegateCommand(async () =>
                {
                    // Saves navigation state, then sets FarmID and FieldID to Guid.Empty. The crop
                    // planting view opens on the weed observations sub-screen with both IDs empty.
                    App.SaveNavigationState();

                    App.NavigationState.FarmID = Guid.Empty;
                    App.NavigationState.FieldID = Guid.Empty;

                    App.Display_CropPlanting_View(CropPlanting_View_SubScreenType.WeedObservationsView.ToString());

                });
            }
        }

        public ICommand ClearFarmsSearchTextCommand
        {
            get
            {
                return new DelegateCommand(async () =>
                {
                    // Sets the property rather than the field, so the setter refilters every farm
                    // with the empty text.
                    FarmsSearchText = "";
                });
            }
        }

        public ICommand SoilTestsCommand
        {
            get
            {
                return new DelegateCommand(async () =>
                {

                    var viewModel = _serviceProvider.GetRequiredService<SoilTestMenu_ViewModel>();

                    viewModel.ShowTabCloseButton = false;

                    // Company is null when no farm is in the navigation state. The farm, its
                    // company and the field are passed as they stand, whether null or not.
                    Company farmCompany = App.NavigationState.Farm?.OwnedByCompany;
                    viewModel.SetField(App, _clientDeviceUser, farmCompany, App.NavigationState.Farm, App.NavigationState.Field);
                    App.DisplayWPFTabbedWindow(true, "Soil Tests Menu", ResizeMode.CanResize, viewModel, 1000, 800);

                });
            }
        }

        private ICommand? _fileSyncCommand;
        public ICommand FileSyncCommand
        {
            // The lambda blocks on FileSyncSettings with GetResult and on Save with Wait before
            // its first await, so the calling thread waits for both.
            get => _fileSyncCommand ??= new DelegateCommand(async () =>
            {
                var fileSyncSetting = _fileSyncSettingRepository.FileSyncSettings().GetAwaiter().GetResult();

                //Display the popup if it is either on or off
                bool displayForm = false;
                if (fileSyncSetting.Activated)
                {
                    displayForm = true;
                }
                else
                {
                    // When file sync is off, it is switched on and saved; when it is already on,
                    // nothing is saved. Both paths set displayForm, so the status window opens in
                    // either case.
                    fileSyncSetting.Activated = true;
                    fileSyncSetting.Save().Wait();
                    displayForm = true;
                }

                if (displayForm)
                {
                    var viewModel = _serviceProvider.GetRequiredService<User_FileSync_Status_View_ViewModel>();

                    // SetApp is awaited, so the window is shown only after it completes.
                    await viewModel.SetApp(App, _clientDeviceUser);

                    viewModel.ShowTabCloseButton = false;
                    App.DisplayWPFTabbedWindow(true, "File Sync", ResizeMode.CanMinimize, viewModel, 1000, 700);
                }
            });
        }
        public ICommand AddEditFarmsCommand
        {
            get
            {
                return new DelegateCommand(async () =>
                {
                    var viewModel = _serviceProvider.GetRequiredService<User_AddEditFarms_View_ViewModel>();

                    // Returns without showing anything when the user has no contact or the contact
                    // has no company, because the screen is set up from the company.
                    Contact? contact = _clientDeviceUser.Contact;
                    if (contact == null)
                        return;
                    Company? company = contact.Company;
                    if (company == null)
                        return;

                    viewModel.ShowTabCloseButton = false;
                    viewModel.SetApp(company);

                    App.DisplayWPFTabbedWindow(true, "Add/Edit Farms", ResizeMode.CanMinimize, viewModel, 1000, 600);
                });
            }
        }
        public ICommand UserProfileCommand
        {
            get
            {
                return new DelegateCommand(async () =>
                {
                    var viewModel = _serviceProvider.GetRequiredService<UserSettingsView_ViewModel>();
                    viewModel.ShowTabCloseButton = false;
                    viewModel.SetUser(App);
                    App.DisplayWPFTabbedWindow(true, "User Settings", ResizeMode.CanMinimize, viewModel, 1000, 800);
                });
            }
        }
        public ICommand UserPasswordCommand
        {
            get
            {
                return new DelegateCommand(async () =>
                {
                    var viewModel = _serviceProvider.GetRequiredService<User_EditPassword_View_ViewModel>();
                    viewModel.ShowTabCloseButton = false;
                    viewModel.SetApp(App, _clientDeviceUser);
                    App.DisplayWPFTabbedWindow(true, "Reset Password", ResizeMode.CanMinimize, viewModel, 400, 500);
                });
            }
        }


        public ICommand CompanySettingsCommand
        {
            get
            {
                return new DelegateCommand(async () =>
                {
                    // Company settings open through the injected CompanySettingsView_TabNavigator,
                    // not through a view model resolved here.
                    _companySettingsViewTabNavigator.Display_CompanySettings_View_Dialog();

                });
            }
        }

        public ICommand EditDropDownsCommand
        {
            get
            {
                return new DelegateCommand(async () =>
                {
                    var viewModel = _serviceProvider.GetRequiredService<EditDropDownsMenu_ViewModel>();
                    viewModel.SetApp(App);
                    viewModel.ShowTabCloseButton = false;
                    App.DisplayWPFTabbedWindow(false, "Edit DropDowns", ResizeMode.CanMinimize, viewModel, 800, 800);
                });
            }
        }

        public bool OverdueSoilSamples
        {
            get { return _overdueSoilSamples; }
            set { _overdueSoilSamples = value; RaisePropertyChanged(nameof(OverdueSoilSamples)); }
        }

        public ICommand SystemManagementCommand
        {
            get
            {
                return new DelegateCommand(async () =>
                {
                    var viewModel = _serviceProvider.GetRequiredService<AdminMenu_ViewModel>();
                    viewModel.SetApp(App);
                    viewModel.ShowTabCloseButton = false;
                    App.DisplayWPFTabbedWindow(false, "System Administration", ResizeMode.CanMinimize, viewModel, 1280, 720);
                });
            }
        }

        public ICommand LorbeBexCommand
        {
            get
            {
                return new DelegateCommand(async () =>
                {
                    // The window size is the main form's size minus 50 in each dimension; for
                    // example, a 1280 by 800 main form gives 1230 by 750. SetApp is awaited before
                    // the window is displayed.
                    int width = App.MainForm.Width - 50;
                    int height = App.MainForm.Height - 50;
                    var viewModel = _serviceProvider.GetRequiredService<LorbeBexConnectViewModel>();
                    await viewModel.SetApp();
                    viewModel.ShowTabCloseButton = false;
                    App.DisplayWPFTabbedWindow(true, "Admin LorbeBexes", ResizeMode.CanMinimize, viewModel, width, height);
                });
            }
        }

        public ICommand ElnoRexCommand
        {
            get
            {
                return new DelegateCommand(async () =>
                {
                    int width = App.MainForm.Width;
                    int height = App.MainForm.Height;
                    var viewModel = _serviceProvider.GetRequiredService<ElnoRexConnectViewModel>();
                    viewModel.ShowTabCloseButton = false;
                    App.DisplayWPFTabbedWindow(false, "Admin ElnoRexs", ResizeMode.CanMinimize, viewModel, 1500, 800);
                    // The window is displayed first at a fixed 1500 by 800. SetApp and then the
                    // farm status operations run in order after it is shown.
                    await viewModel.SetApp(App, true);
                    await viewModel.PerformAsyncFarmStatusOperations();

                });
            }
        }

        public ICommand ElnoRexAIModelsCommand
        {
            get
            {
                return new DelegateCommand(async () =>
                {
                    int width = App.MainForm.Width;
                    int height = App.MainForm.Height;
                    var viewModel = _serviceProvider.GetRequiredService<DalbeZo.Views.EditDropDowns.ElnoRex.AiModels.ElnoRexAiModelsDropdownViewModel>();
                    await viewModel.SetApp(App);
                    viewModel.ShowTabCloseButton = false;
                    App.DisplayWPFTabbedWindow(true, "ElnoRex AI Models", ResizeMode.CanMinimize, viewModel, 1500, 800);
                });
            }
        }


        public ICommand UserLorbeBexesCommand
        {
            get
            {
                return new DelegateCommand(() =>
                {
                    // Uses the same sizing as LorbeBexCommand, but this lambda is synchronous, and
                    // SetApp is called before the window is displayed.
                    int width = App.MainForm.Width - 50;
                    int height = App.MainForm.Height - 50;
                    var viewModel = _serviceProvider.GetRequiredService<UserLorbeBexes_View_ViewModel>();
                    viewModel.SetApp(App);
                    viewModel.ShowTabCloseButton = false;
                    App.DisplayWPFTabbedWindow(true, "SWAT BOXES", ResizeMode.CanMinimize, viewModel, width, height);
                });
            }
        }

        public ICommand UserElnoRexsCommand
        {
            get
            {
                return new DelegateCommand(async () =>
                {
                    // Sized from the main form minus 50, like the LorbeBex screens. Returns before
                    // anything is shown when the user's scoped provider is null.
                    int width = App.MainForm.Width - 50;
                    int height = App.MainForm.Height - 50;
                    var scopedServices = _clientDeviceUser.CurrentUser?.ServiceProvider;
                    if
                    (
                        scopedServices == null
                    )
                    {
                        return;
                    }

                    var viewModel = scopedServices.GetRequiredService<UserElnoRexs_ViewModel>();
                    viewModel.ShowTabCloseButton = false;
                    // As with ElnoRexs, the window is shown before its data loads.
                    App.DisplayWPFTabbedWindow(false, "SWAT CAMS", ResizeMode.CanMinimize, viewModel, width, height);
                    await viewModel.SetApp(App);
                    await viewModel.PerformAsyncFarmStatusOperations();
                });
            }
        }

        void DisplayMessagingPopup()
        {
   
        }


        /// <summary>
        /// Opens the farm screen for the pressed entry. It saves navigation state, sets the crop
        /// year to the user's default and FarmID to the entry's FarmID, then displays the farm
        /// view. The command parameter must not be null, because its FarmID is read directly.
        /// </summary>
        public RelayCommand<UserView_Farm_ViewModel> FarmPressedCommand
        {
            get
            {
                return new RelayCommand<UserView_Farm_ViewModel>(async (UserView_Farm_ViewModel viewModelBase) =>
                {
                    App.SaveNavigationState();
                    App.NavigationState.CropYear = _clientDeviceUser.DefaultCropYear;
                    App.NavigationState.FarmID = viewModelBase.FarmID;

                    App.Display_Farm_View();
                    

                });
            }
        }
        public RelayCommand<UserView_Farm_ViewModel> FarmPressed2Command
        {
            get
            {
                return new RelayCommand<UserView_Farm_ViewModel>(async (UserView_Farm_ViewModel viewModelBase) =>
                {
                    // Does nothing unless GlobalFlags.IsDebug returns true.
                    if (!GlobalFlags.IsDebug())
                    {
                        return;
                    }

                    App.SaveNavigationState();

                    App.NavigationState.CropYear = _clientDeviceUser.DefaultCropYear;
                    App.NavigationState.FarmID = viewModelBase.FarmID;

                    FarmViewWindowWPF farmView = _serviceProvider.GetRequiredService<FarmViewWindowWPF>();
                    
                    // The window is set up from App.NavigationState.Farm, which is read after
                    // FarmID was set above, and is then shown with Show.
                    farmView.SetupForm(App.NavigationState.Farm);
                    farmView.Show();
                    
                });
            }
        }



        public ICommand ElnoRexReportsCommand
        {
            get
            {
                return new DelegateCommand(() =>
                {
                    var scopedServices = _clientDeviceUser.CurrentUser?.ServiceProvider;
                    if (scopedServices == null)
                        return;
                    var viewModel = scopedServices.GetRequiredService<DalbeZo.Views.ElnoRex.ElnoRexReportViewModel>();

                    // Load runs before the tab close button is hidden and the 1000 by 1000 window
                    // is displayed.
                    viewModel.Load();

                    viewModel.ShowTabCloseButton = false;
                    App.DisplayWPFTabbedWindow(false, "SWAT CAM Reports", ResizeMode.CanMinimize, viewModel, 1000, 1000);
                });
            }
        }

        public ICommand ElnoRex3dViewerCommand
        {
            get
            {
                return new DelegateCommand(() =>
                {
                    var scopedServices = _clientDeviceUser.CurrentUser?.ServiceProvider;
                    if (scopedServices == null)
                        return;
                    var viewModel = scopedServices.GetRequiredService<DalbeZo.Views.ElnoRexImagesBlazor3DMap.ElnoRexImagesBlazor3DMapViewModel>();
                    viewModel.Setup(App, true);

                    viewModel.ShowTabCloseButton = false;
                    App.DisplayWPFTabbedWindow(false, "SWAT CAM 3D Viewer", ResizeMode.CanMinimize, viewModel, 1500, 800);
                });
            }
        }

        public ICommand SoilSampingStatisticsCommand
        {
            get
            {
                return new DelegateCommand(() =>
                {
                    var scopedServices = _clientDeviceUser.CurrentUser?.ServiceProvider;
                    if (scopedServices == null)
                        return;
                    var viewModel = scopedServices.GetRequiredService<CompanySoilSamplingStats_View_ViewModel>();
                    // Contact.Company is null-forgiven, so the user must have a contact with a
                    // company. The statistics are set up for the season returned by
                    // ViewModelHelpers.GetCurrentSeason.
                    viewModel.SetApp(App, _clientDeviceUser.Contact.Company!, ViewModelHelpers.GetCurrentSeason());

                    viewModel.ShowTabCloseButton = false;
                    App.DisplayWPFTabbedWindow(false, "Soil Sampling Statistics", ResizeMode.CanMinimize, viewModel, 1500, 800);
                });
            }
        }

        /// <summary>
        /// Handlers are added only while SubscribedToEvents is false, and base.SubscribeEvents runs
        /// either way. WeakEventManager holds the handlers weakly, so App.crNotificationSource does
        /// not keep this view model alive.
        /// </summary>
        public override void SubscribeEvents()
        {            
            if (!SubscribedToEvents)
            {
                WeakEventManager<CREventSource, Farm_EventArgs>.AddHandler(App.crNotificationSource, "Farm_Event", new EventHandler<Farm_EventArgs>(On_Farm_Event));
                WeakEventManager<CREventSource, FarmContact_EventArgs>.AddHandler(App.crNotificationSource, "FarmContact_Event", new EventHandler<FarmContact_EventArgs>(On_FarmContact_Event));
                WeakEventManager<CREventSource, FarmSubscriber_EventArgs>.AddHandler(App.crNotificationSource, "FarmSubscriber_Event", new EventHandler<FarmSubscriber_EventArgs>(On_FarmSubscriber_Event));
                WeakEventManager<CREventSource, Sync_EventArgs>.AddHandler(App.crNotificationSource, "Sync_Event", new EventHandler<Sync_EventArgs>(On_Sync_Event));
                WeakEventManager<CREventSource, CompanyFarmPermission_EventArgs>.AddHandler(App.crNotificationSource, "CompanyFarmPermission_Event", new EventHandler<CompanyFarmPermission_EventArgs>(On_CompanyFarmPermission_Event));
            }
            base.SubscribeEvents();
        }

        public override void UnsubscribeEvents()
        {
            if (SubscribedToEvents)
            {
                // Each new delegate has the same target and method as the one added in
                // SubscribeEvents, so it compares equal and removes that earlier registration.
                WeakEventManager<CREventSource, Farm_EventArgs>.RemoveHandler(App.crNotificationSource, "Farm_Event", new EventHandler<Farm_EventArgs>(On_Farm_Event));
                WeakEventManager<CREventSource, FarmContact_EventArgs>.RemoveHandler(App.crNotificationSource, "FarmContact_Event", new EventHandler<FarmContact_EventArgs>(On_FarmContact_Event));
                WeakEventManager<CREventSource, FarmSubscriber_EventArgs>.RemoveHandler(App.crNotificationSource, "FarmSubscriber_Event", new EventHandler<FarmSubscriber_EventArgs>(On_FarmSubscriber_Event));
                WeakEventManager<CREventSource, Sync_EventArgs>.RemoveHandler(App.crNotificationSource, "Sync_Event", new EventHandler<Sync_EventArgs>(On_Sync_Event));
                WeakEventManager<CREventSource, CompanyFarmPermission_EventArgs>.RemoveHandler(App.crNotificationSource, "CompanyFarmPermission_Event", new EventHandler<CompanyFarmPermission_EventArgs>(On_CompanyFarmPermission_Event));
            }
            base.UnsubscribeEvents();

        }

        /// <summary>
        /// An Update refreshes only the matching farm entries in place through
        /// ViewModelBase_Manager. Every other verb reloads the whole list with GetFarms.
        /// </summary>
        public void On_Farm_Event(object Source, Farm_EventArgs args)
        {
            if (args.EventTypeVerb == CREventTypeVerb.Update)
            {
                ViewModelBase_Manager.RefreshMatchingItems(Farms, args.FarmID);
            }
            else
            {
                GetFarms();
            }
        }

        /// <summary>
        /// Reloads farms only when the event's ContactID matches this user's contact.
        /// </summary>
        public void On_FarmContact_Event(object Source, FarmContact_EventArgs args)
        {
            if (_contact != null && args.ContactID == _contact.ContactID)
            {
                GetFarms();
            }
        }

        /// <summary>
        /// Every subscriber event reloads the farm list, with no filtering by farm or contact.
        /// </summary>
        public void On_FarmSubscriber_Event(object Source, FarmSubscriber_EventArgs args)
        {
            GetFarms();
        }        

        public void On_Sync_Event(object Source, Sync_EventArgs args)
        {
            // Only the exact string Complete triggers SetApp; other sync states are ignored.
            if (args.SyncState == "Complete")
            {
                SetApp(App);
            }
        }

        public void On_CompanyFarmPermission_Event(object Source, CompanyFarmPermission_EventArgs args)
        {
            // Only permission changes for this user's own company rerun SetApp.
            if (_contact != null && args.CompanyID == _contact.CompanyID)
            {
                SetApp(App);
            }
        }

        public override void Dispose()
        {
            ViewModelBase_Manager.ClearBindingList(this.Farms);
            base.Dispose();
        }

        /// <summary>
        /// Backing field for OverdueSoilSamples. GetFarms sets it to false through the property,
        /// which also raises the change notification.
        /// </summary>
        private bool _overdueSoilSamples;
        
    }
}

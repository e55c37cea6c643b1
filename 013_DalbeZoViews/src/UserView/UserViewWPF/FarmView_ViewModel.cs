/*
 * Backs a farm dashboard screen: it holds the selected farm and the user's permission flags, keeps
 * expand or collapse state for five menu sections, and turns button presses into child windows.
 * SetFarm must run before any command, because the commands read the App reference, farm, VR flag
 * and tab host it stores. The window-opening commands resolve a child view model from either the
 * injected provider or the current user's provider. They usually hand it the farm and open it
 * through App.DisplayWPFTabbedWindow. Several commands return early when VR is off or no current
 * user exists.
 */
using DalbeZo.Views.FarmView.FarmSettings;
using DalbeZo.Views.FarmView.FarmSharing;
using DalbeZo.Views.FarmView.FarmUsers;
using DalbeZo.Views.FarmView.VariableRateSetting;
using DalbeZo.Views.FertilityPlanWPF.FertilityPlanList;
using DalbeZo.Views.MainWPF.TabbedView;
using DalbeZo.Views.Notes;
using DalbeZo.Views.Reports.AdjacentCropReport;
using DalbeZo.Views.Reports.BayMapReports;
using DalbeZo.Views.Reports.CropReportWPF;
using DalbeZo.Views.Reports.FieldHistoryReportWPF;
using DalbeZo.Views.Reports.SwatMap3DReportEditor.SwatMap3DReportMainView;
using DalbeZo.Views.Reports.VariableRateMapReportWPF;
using DalbeZo.Views.Reports.VariableRateSummaryReportWPF;
using DalbeZo.Views.Reports.VRZoneReportsWPF;
using DalbeZo.Views.SoilTests.SoilTestMenu;
using DalbeZo.Views.StewardshipReport;
using DalbeZo.Views.TissueTests.TissueTestMenu;
using DalbeZo.Views.VariableRate.VariableRateOverview;
using DalbeZo.Views.YieldPotentialProgram.FarmYPPOverview;
using DalbeZo.Views.YieldPotentialProgram.YPPIncomeExpenseRates;
using CropRecordsPCL;
using CropRecordsPCL.Models;
using DalbeZo.Views.FarmView.FertilizingEquipment;
using DalbeZo.Views.FarmView.FarmBlends;
using DalbeZo.Views.FarmView.FarmEquipmentWPF;
using DalbeZo.Views.FarmView.SeedingEquipment;
using DalbeZo.Views.FarmView.SeedRateCalculatorView;
using DalbeZo.Views.PlantStands;
using DalbeZo.Views.Reports.VariableRateExportReport;
using Microsoft.Extensions.DependencyInjection;
using System;
using System.ComponentModel;
using System.Windows;
using System.Windows.Input;

namespace DalbeZo.Views.UserView.UserViewWPF
{
    /// <summary>
    /// Built with the injected service provider, the device user and two tab navigators; the farm
    /// and App arrive later through SetFarm, so a fresh instance has no farm and a null
    /// TabbedView2.
    /// </summary>
    [SRDITransient]
    public class FarmView_ViewModel : ViewModelBase
    {
        #region Private Variables

        /// <summary>
        /// The farm shown by this screen; it is null until SetFarm runs and is read by nearly every
        /// command, several of which dereference it directly.
        /// </summary>
        private CropRecordsClientDB.Farm_Desktop _farm;
        /// <summary>
        /// Snapshot of App.NavigationState.VREnabled taken in SetFarm; the VR-gated commands test
        /// this copy, so a later change to the navigation state is seen only after SetFarm runs
        /// again.
        /// </summary>
        private bool _vrEnabled;
        private bool _isSystemAdministrator;
        private bool _isYPPUser;
        /// <summary>
        /// User passed to the constructor; it supplies the administrator and YPP flags and, through
        /// CurrentUser.ServiceProvider, the per-user container that many report and settings
        /// commands resolve from.
        /// </summary>
        private CropRecordsClientDB.ClientDeviceUser _clientDeviceUser;
        /// <summary>
        /// Used only by FertilizerPricesButtonPressedCommand, which passes it the tab host and the
        /// farm.
        /// </summary>
        private readonly FarmFertilizerPrices_TabNavigator _farmFertilizerPricesTabNavigator;
        /// <summary>
        /// Used only by FarmGrowerSettingsButtonPressedCommand to open the farm settings menu
        /// dialog for the current farm.
        /// </summary>
        private readonly FarmSettingsMenuView_TabNavigator _farmSettingsMenuViewTabNavigator;
        private string _farmName = "";
        /// <summary>
        /// Copied from App.NavigationState.CropYear in SetFarm; the seed rate command reads the
        /// live navigation value instead of this copy.
        /// </summary>
        private int _cropYear;
        /// <summary>
        /// Tab host created by the first SetFarm call and kept across later calls; it is passed to
        /// the fertilizer prices navigator.
        /// </summary>
        private TabbedView_ViewModel _tabbedView2;
        private bool _isAdministrator;
        /// <summary>
        /// Injected container used by some commands; the others resolve from a user's
        /// ServiceProvider, so which container a view model comes from depends on the command that
        /// opens it.
        /// </summary>
        private readonly IServiceProvider _serviceProvider;

        #endregion //Private Variables


        #region Properties

        /// <summary>
        /// Returns the WPF view type paired with this view model.
        /// </summary>
        public override Type WPFViewType() => typeof(FarmView.FarmViewWPF.FarmView_View);

        /// <summary>
        /// True when the device user is an administrator; SetFarm assigns it, and the setter raises
        /// change notification so bound controls update.
        /// </summary>
        public bool IsSystemAdministrator
        {
            get => _isSystemAdministrator;
            set
            {

                _isSystemAdministrator = value;
                RaisePropertyChanged(nameof(IsSystemAdministrator));
            }
        }

        /// <summary>
        /// True for administrators or users with YPP editing enabled;
        /// YieldPotentialProgramButtonPressedCommand applies the same test again at press time
        /// rather than reading this property.
        /// </summary>
        public bool IsYPPUser
        {
            get => _isYPPUser;
            set
            {
                _isYPPUser = value;
                RaisePropertyChanged(nameof(IsYPPUser));
            }
        }

        /// <summary>
        /// Display name with change notification; it starts as an empty string and SetFarm does not
        /// assign it.
        /// </summary>
        public string FarmName
        {
            get => _farmName;
            set
            {

                _farmName = value;
                RaisePropertyChanged(nameof(FarmName));
            }
        }

        /// <summary>
        /// Field rows for the farm; Dispose empties this list through
        /// ViewModelBase_Manager.ClearBindingList before the base disposal runs.
        /// </summary>
        public BindingList<FarmView_Field_ViewModel> Fields { get; set; } = new BindingList<FarmView_Field_ViewModel>();

        /// <summary>
        /// Tab host for the screen; the setter raises change notification and then calls
        /// RefreshChildTabbedViews, so every assignment, including the one in SetFarm, triggers
        /// that refresh.
        /// </summary>
        public TabbedView_ViewModel TabbedView2
        {
            get => _tabbedView2;
            set
            {
                _tabbedView2 = value;
                RaisePropertyChanged(nameof(TabbedView2));
                // Runs after the notification; in SetFarm this happens at the assignment of the
                // new instance, before its Tab_Navigator and TabbedView_View are set.
                RefreshChildTabbedViews();
            }
        }

        /// <summary>
        /// Kept apart from IsSystemAdministrator; SetFarm does not set this flag, so it holds
        /// whatever value callers assign.
        /// </summary>
        public bool IsAdministrator
        {
            get => _isAdministrator;

            set
            {
                _isAdministrator = value;
                RaisePropertyChanged(nameof(IsAdministrator));
            }
        }

        /// <summary>
        /// The five section flags all start expanded and are flipped by the matching toggle
        /// command; each setter raises change notification for its bound expander.
        /// </summary>
        private bool _farmSectionIsExpanded = true;
        public bool FarmSectionIsExpanded
        {
            get => _farmSectionIsExpanded;
            set
            {
                _farmSectionIsExpanded = value;
                RaisePropertyChanged(nameof(FarmSectionIsExpanded));
            }
        }

        private bool _actionsSectionIsExpanded = true;
        public bool ActionsSectionIsExpanded
        {
            get => _actionsSectionIsExpanded;
            set
            {
                _actionsSectionIsExpanded = value;
                RaisePropertyChanged(nameof(ActionsSectionIsExpanded));
            }
        }

        private bool _logisticsSectionIsExpanded = true;
        public bool LogisticsSectionIsExpanded
        {
            get => _logisticsSectionIsExpanded;
            set
            {
                _logisticsSectionIsExpanded = value;
                RaisePropertyChanged(nameof(LogisticsSectionIsExpanded));
            }
        }

        private bool _reportsSectionIsExpanded = true;
        public bool ReportsSectionIsExpanded
        {
            get => _reportsSectionIsExpanded;
            set
            {
                _reportsSectionIsExpanded = value;
                RaisePropertyChanged(nameof(ReportsSectionIsExpanded));
            }
        }

        private bool _settingsSectionIsExpanded = true;
        public bool SettingsSectionIsExpanded
        {
            get => _settingsSectionIsExpanded;
            set
            {
                _settingsSectionIsExpanded = value;
                RaisePropertyChanged(nameof(SettingsSectionIsExpanded));
            }
        }
        /// <summary>
        /// Pass-through to GlobalFlags.IsDebug, evaluated on each read and raising no change
        /// notification.
        /// </summary>
        public bool IsDebug => GlobalFlags.IsDebug();
        #endregion //Properties

        /// <summary>
        /// Stores the injected dependencies and sets the header text; App and the farm are not
        /// available yet and are supplied by SetFarm.
        /// </summary>
        public FarmView_ViewModel(IServiceProvider serviceProvider, CropRecordsClientDB.ClientDeviceUser clientDeviceUser, FarmFertilizerPrices_TabNavigator farmFertilizerPricesTabNavigator, FarmSettingsMenuView_TabNavigator farmSettingsMenuViewTabNavigator)
        {
            _serviceProvider = serviceProvider;
            _clientDeviceUser = clientDeviceUser;
            _farmFertilizerPricesTabNavigator = farmFertilizerPricesTabNavigator;
            _farmSettingsMenuViewTabNavigator = farmSettingsMenuViewTabNavigator;
            HeaderText = "Farm View";
        }

        #region Implementation
        /// <summary>
        /// Binds the screen to an app and a farm and must run before any command. The tab host is
        /// created only while TabbedView2 is null, so on a later call the existing host is kept and
        /// tabbedView_View is ignored. The VR flag and crop year are copied from the navigation
        /// state as it stands at this call.
        /// </summary>
        public void SetFarm(CropRecordsApp app, CropRecordsClientDB.Farm_Desktop farm, TabbedView_View tabbedView_View)
        {
            // App is assigned first because the navigation state lookups below go through it, and
            // the commands read it later.
            App = app;

            // Building the host only once keeps the same host instance, with whatever it already
            // holds, across repeated SetFarm calls.
            if (TabbedView2 == null)
            {
                TabbedView2 = new TabbedView_ViewModel(app);
                TabbedView2.Tab_Navigator = new Tab_Navigator(app);
                TabbedView2.TabbedView_View = tabbedView_View;
            }

            _farm = farm;
            _vrEnabled = App.NavigationState.VREnabled;
            _cropYear = App.NavigationState.CropYear;

            // Example: an administrator gets IsSystemAdministrator and IsYPPUser both true; a
            // non-administrator with YPP editing enabled gets false and true; a non-administrator
            // without it gets false for both.
            IsSystemAdministrator = _clientDeviceUser.IsAdministrator;
            IsYPPUser = _clientDeviceUser.IsAdministrator || CropRecordsClientDB.ClientDeviceUserSettings_Manager.HasYPPEditingEnabled(_clientDeviceUser);
        }

        #endregion //Implementation

        #region Commands
        /// <summary>
        /// Each read of a command property builds a new DelegateCommand; the state lives in the
        /// backing field, so nothing is lost between instances. This lambda only negates the flag,
        /// so pressing twice returns FarmSectionIsExpanded to true.
        /// </summary>
        public ICommand ToggleFarmSectionExpandedCommand
        {
            get
            {
                return new CropRecordsWPF.DelegateCommand(async () =>
                {
                    FarmSectionIsExpanded = !FarmSectionIsExpanded;
                });
            }
        }
        /// <summary>
        /// Same flip pattern for the actions section; the remaining toggles below follow it for
        /// logistics, reports and settings.
        /// </summary>
        public ICommand ToggleActionsSectionExpandedCommand
        {
            get
            {
                return new CropRecordsWPF.DelegateCommand(async () =>
                {
                    ActionsSectionIsExpanded = !ActionsSectionIsExpanded;
                });
            }
        }
        public ICommand ToggleLogisticsSectionExpandedCommand
        {
            get
            {
                return new CropRecordsWPF.DelegateCommand(async () =>
                {
                    LogisticsSectionIsExpanded = !LogisticsSectionIsExpanded;
                });
            }
        }
        public ICommand ToggleReportsSectionExpandedCommand
        {
            get
            {
                return new CropRecordsWPF.DelegateCommand(async () =>
                {
                    ReportsSectionIsExpanded = !ReportsSectionIsExpanded;
                });
            }
        }

        public ICommand ToggleSettingsSectionExpandedCommand
        {
            get
            {
                return new CropRecordsWPF.DelegateCommand(async () =>
                {
                    SettingsSectionIsExpanded = !SettingsSectionIsExpanded;
                });
            }
        }

        public ICommand FieldButtonPressedCommand
        {
            get
            {
                return new CropRecordsWPF.DelegateCommand(async () =>
                {

                });
            }
        }

        public ICommand CropsButtonPressedCommand
        {
            get
            {
                return new CropRecordsWPF.DelegateCommand(async () =>
                {

                });
            }
        }

        /// <summary>
        /// Hands the tab host and the farm to the prices navigator; both come from SetFarm, so
        /// before it runs they are null.
        /// </summary>
        public ICommand FertilizerPricesButtonPressedCommand
        {
            get
            {
                return new CropRecordsWPF.DelegateCommand(async () =>
                {
                    _farmFertilizerPricesTabNavigator.DisplayFarmFertilizerPrices(TabbedView2, _farm);
                });
            }
        }

        /// <summary>
        /// Resolves a fresh blends editor from the injected container, hides its tab close button
        /// and gives it the app and farm before the 1200 by 800 window opens.
        /// </summary>
        public ICommand BlendsButtonPressedCommand
        {
            get
            {
                return new CropRecordsWPF.DelegateCommand(async () =>
                {
                    var viewModel = _serviceProvider.GetRequiredService<FarmBlends_ViewModel>();
                    viewModel.ShowTabCloseButton = false;
                    viewModel.SetFarm(App, _farm);
                    App.DisplayWPFTabbedWindow(true, "Edit Blends", ResizeMode.CanResizeWithGrip, viewModel, 1200, 800);
                });
            }
        }

        /// <summary>
        /// Same resolve, configure, then display order; SetApp receives the app and farm before the
        /// window is shown.
        /// </summary>
        public ICommand FertilityPlanButtonPressedCommand
        {
            get
            {
                return new CropRecordsWPF.DelegateCommand(async () =>
                {
                    var viewModel = _serviceProvider.GetRequiredService<FertilityPlanList_ViewModel>();
                    viewModel.SetApp(App, _farm);
                    viewModel.ShowTabCloseButton = false;
                    App.DisplayWPFTabbedWindow(true, "Fertility Plans", ResizeMode.CanResizeWithGrip, viewModel, 1000, 800);
                });
            }
        }

        /// <summary>
        /// Unlike most commands here, SetNotes is called after DisplayWPFTabbedWindow returns, so
        /// the window is opened before the notes are set; keep that order when editing it.
        /// </summary>
        public ICommand FarmNotesButtonPressedCommand
        {
            get
            {
                return new CropRecordsWPF.DelegateCommand(async () =>
                {
                    var viewModel = _serviceProvider.GetRequiredService<FarmNotesViewer_View_ViewModel>();
                    viewModel.SetFarm(App, _clientDeviceUser, _farm);
                    viewModel.ShowTabCloseButton = false;

                    App.DisplayWPFTabbedWindow(false, "Farm Notes", ResizeMode.CanResizeWithGrip, viewModel, 1000, 800);
                    viewModel.SetNotes();
                });
            }
        }


        public ICommand FarmMapsButtonPressedCommand
        {
            get
            {
                return new CropRecordsWPF.DelegateCommand(async () =>
                {

                });
            }
        }

        public ICommand FarmFilesButtonPressedCommand
        {
            get
            {
                return new CropRecordsWPF.DelegateCommand(async () =>
                {

                });
            }
        }

        /// <summary>
        /// Load receives only the farm; no app reference is passed to this editor.
        /// </summary>
        public ICommand FarmEquipmentButtonPressedCommand
        {
            get
            {
                return new CropRecordsWPF.DelegateCommand(async () =>
                {
                    var viewModel = _serviceProvider.GetRequiredService<FarmEquipmentWPF_View_ViewModel>();
                    viewModel.ShowTabCloseButton = false;
                    viewModel.Load(_farm);
                    App.DisplayWPFTabbedWindow(true, "Farm Equipment", ResizeMode.CanResizeWithGrip, viewModel, 1000, 800);
                });
            }
        }

        public ICommand SeedingEquipmentButtonPressedCommand
        {
            get
            {
                return new CropRecordsWPF.DelegateCommand(async () =>
                {
                    // Gate on the VR snapshot: when _vrEnabled is false the warning is shown and
                    // the command returns before anything is resolved or opened.
                    if (!_vrEnabled)
                    {
                        App.DisplayVRNotEnabledWarning();
                        return;
                    }

                    var viewModel = _serviceProvider.GetRequiredService<SeedingEquipmentListView_ViewModel>();
                    viewModel.SetApp(App, _farm);
                    viewModel.ShowTabCloseButton = false;
                    App.DisplayWPFTabbedWindow(true, "Seeding Equipment", ResizeMode.CanResizeWithGrip, viewModel, 1000, 800);
                });
            }
        }

        public ICommand FertilizingEquipmentButtonPressedCommand
        {
            get
            {
                return new CropRecordsWPF.DelegateCommand(async () =>
                {

                    // Same VR gate as seeding equipment; this editor also receives the device user
                    // through SetApp.
                    if (!_vrEnabled)
                    {
                        App.DisplayVRNotEnabledWarning();
                        return;
                    }

                    var viewModel = _serviceProvider.GetRequiredService<FertilizingEquipment_ViewModel>();
                    viewModel.SetApp(App, _farm, _clientDeviceUser);
                    viewModel.ShowTabCloseButton = false;
                    App.DisplayWPFTabbedWindow(true, "Fertilizing Equipment", ResizeMode.CanResizeWithGrip, viewModel, 1000, 800);
                });
            }
        }

        public ICommand SeedRateCalculatorButtonPressedCommand
        {
            get
            {
                return new CropRecordsWPF.DelegateCommand(async () =>
                {

                    // Resolved from the injected container; no VR gate applies here.
                    var viewModel = _serviceProvider.GetRequiredService<SeedRateCalculator_ViewModel>();

                    // Passes the crop year read live from the navigation state, so a year change
                    // after SetFarm reaches this calculator even though _cropYear keeps the older
                    // value.
                    viewModel.SetApp(_farm, App.NavigationState.CropYear);
                    viewModel.ShowTabCloseButton = false;
                    App.DisplayWPFTabbedWindow(true, "Seed Rates", ResizeMode.CanResizeWithGrip, viewModel, 1000, 800);




                });
            }
        }



        public ICommand MapPointsButtonPressedCommand
        {
            get
            {
                return new CropRecordsWPF.DelegateCommand(async () =>
                {

                });
            }
        }

        public ICommand InventoryButtonPressedCommand
        {
            get
            {
                return new CropRecordsWPF.DelegateCommand(async () =>
                {

                });
            }
        }


        /// <summary>
        /// Resolved from the injected container, loaded with the farm and opened wider than the
        /// others, at 1600 by 800.
        /// </summary>
        public ICommand ProfitExpenseInfoButtonPressedCommand
        {
            get
            {
                return new CropRecordsWPF.DelegateCommand(async () =>
                {
                    var viewModel = _serviceProvider.GetRequiredService<YPPIncomeExpenseRates_ViewModel>();
                    viewModel.ShowTabCloseButton = false;
                    viewModel.Load(_farm);
                    App.DisplayWPFTabbedWindow(true, "YA Income and Expense", ResizeMode.CanResizeWithGrip, viewModel, 1600, 800);
                });
            }
        }

        public ICommand ScoutFieldButtonPressedCommand
        {
            get
            {
                return new CropRecordsWPF.DelegateCommand(async () =>
                {

                });
            }
        }

        public ICommand SoilTestButtonPressedCommand
        {
            get
            {
                return new CropRecordsWPF.DelegateCommand(async () =>
                {

                });
            }
        }

        public ICommand TissueTestsButtonPressedCommand
        {
            get
            {
                return new CropRecordsWPF.DelegateCommand(async () =>
                {

                });
            }
        }

        public ICommand SeedButtonPressedCommand
        {
            get
            {
                return new CropRecordsWPF.DelegateCommand(async () =>
                {

                });
            }
        }

        public ICommand FertilizerButtonPressedCommand
        {
            get
            {
                return new CropRecordsWPF.DelegateCommand(async () =>
                {

                });
            }
        }

        public ICommand FieldWorkButtonPressedCommand
        {
            get
            {
                return new CropRecordsWPF.DelegateCommand(async () =>
                {

                });
            }
        }

        public ICommand SprayButtonPressedCommand
        {
            get
            {
                return new CropRecordsWPF.DelegateCommand(async () =>
                {

                });
            }
        }

        public ICommand HarvestButtonPressedCommand
        {
            get
            {
                return new CropRecordsWPF.DelegateCommand(async () =>
                {

                });
            }
        }


        public ICommand CreateVRPrescriptionsButtonPressedCommand
        {
            get
            {
                return new CropRecordsWPF.DelegateCommand(async () =>
                {
                    // Checks App.NavigationState.VREnabled at press time rather than the
                    // _vrEnabled snapshot, so after the flag changes this command can decide
                    // differently from the other VR-gated commands.
                    if (!App.NavigationState.VREnabled)
                    {
                        App.DisplayVRNotEnabledWarning();
                        return;
                    }

                    // The window is 50 smaller than the main form on each axis; for a 1600 by 900
                    // main form it opens at 1550 by 850.
                    var width = (App.MainForm.Width - 50);
                    var height = (App.MainForm.Height - 50);

                    var viewModel = _serviceProvider.GetRequiredService<VariableRateOverview_View_ViewModel>();
                    viewModel.SetApp(App, _farm);
                    viewModel.ShowTabCloseButton = false;
                    App.DisplayWPFTabbedWindow(true, "Variable Rate", ResizeMode.CanResizeWithGrip, viewModel, width, height);
                });
            }
        }



        public ICommand SoilSamplingLogisticsButtonPressedCommand
        {
            get
            {
                return new CropRecordsWPF.DelegateCommand(async () =>
                {
                    // This and the next four logistics commands delegate to App display methods
                    // with the device user, that user's contact company, the farm's owning company
                    // and the farm; _clientDeviceUser.Contact and _farm are dereferenced directly,
                    // so both must be set.
                    App.Display_SoilSamplingLogistics_View(_clientDeviceUser, _clientDeviceUser.Contact.Company, _farm.OwnedByCompany, _farm);
                });
            }
        }

        public ICommand RxAndReportsLogisticsButtonPressedCommand
        {
            get
            {
                return new CropRecordsWPF.DelegateCommand(async () =>
                {
                    App.Display_RxandReportsLogistics_View(_clientDeviceUser, _clientDeviceUser.Contact.Company, _farm.OwnedByCompany, _farm);
                });
            }
        }

        public ICommand MappingLogisticsButtonPressedCommand
        {
            get
            {
                return new CropRecordsWPF.DelegateCommand(async () =>
                {
                    App.Display_MappingLogistics_View(_clientDeviceUser, _clientDeviceUser.Contact.Company, _farm.OwnedByCompany, _farm);
                });
            }
        }

        public ICommand SwatMapsLogisticsButtonPressedCommand
        {
            get
            {
                return new CropRecordsWPF.DelegateCommand(async () =>
                {
                    App.Display_SwatMapsLogistics_View(_clientDeviceUser, _clientDeviceUser.Contact.Company, _farm.OwnedByCompany, _farm);
                });
            }
        }

        public ICommand ResponsibilitiesButtonPressedCommand
        {
            get
            {
                return new CropRecordsWPF.DelegateCommand(async () =>
                {
                    App.Display_Responsibilities_View(_clientDeviceUser, _clientDeviceUser.Contact.Company, _farm.OwnedByCompany, _farm);
                });
            }
        }


        public ICommand TasksButtonPressedCommand
        {
            get
            {
                return new CropRecordsWPF.DelegateCommand(async () =>
                {
                    // Unlike the other logistics commands, no farm or owning company is passed, so
                    // this one depends only on the device user and its contact.
                    App.Display_LogisticsTasks_View(_clientDeviceUser, _clientDeviceUser.Contact.Company);
                });
            }
        }


        public ICommand AdjacentCropReportButtonPressedCommand
        {
            get
            {
                return new CropRecordsWPF.DelegateCommand(async () =>
                {
                    var viewModel = _serviceProvider.GetRequiredService<AdjacentCropReportView_ViewModel>();
                    viewModel.ShowTabCloseButton = false;
                    // Load returns an awaitable that is blocked on with GetAwaiter().GetResult(),
                    // so the report data is in place before the window opens, and an exception
                    // from Load surfaces here without an AggregateException wrapper.
                    viewModel.Load(_farm).GetAwaiter().GetResult();
                    App.DisplayWPFTabbedWindow(true, "Adjacent Crops Report", ResizeMode.CanResizeWithGrip, viewModel, 1000, 800);
                });
            }
        }

        public ICommand BayMapsButtonPressedCommand
        {
            get
            {
                return new CropRecordsWPF.DelegateCommand(async () =>
                {
                    if (!_vrEnabled)
                    {
                        App.DisplayVRNotEnabledWarning();
                        return;
                    }

                    // Resolves through App.NavigationState.ClientDeviceUser rather than the
                    // _clientDeviceUser field or the injected container, so the view model comes
                    // from the navigation state's current user's container.
                    var viewModel = App.NavigationState.ClientDeviceUser.CurrentUser.ServiceProvider.GetRequiredService<BayMapReportMainView_ViewModel>();
                    viewModel.ShowTabCloseButton = false;
                    viewModel.SetApp(_farm);
                    App.DisplayWPFTabbedWindow(true, "Bay Map Report", ResizeMode.CanResizeWithGrip, viewModel, 1000, 800);
                });
            }
        }

        public ICommand CropReportButtonPressedCommand
        {
            get
            {
                return new CropRecordsWPF.DelegateCommand(async () =>
                {
                    var viewModel = App.NavigationState.ClientDeviceUser.CurrentUser.ServiceProvider.GetRequiredService<CropReport_ViewModel>();
                    viewModel.ShowTabCloseButton = false;

                    // Takes the farm from App.NavigationState.Farm rather than _farm, with null as
                    // the second argument.
                    viewModel.SetApp(App.NavigationState.Farm, null);
                    App.DisplayWPFTabbedWindow(true, "Crop Report", ResizeMode.CanResizeWithGrip, viewModel, 1000, 800);
                });
            }
        }

        public ICommand FarmMapReportButtonPressedCommand
        {
            get
            {
                return new CropRecordsWPF.DelegateCommand(async () =>
                {

                });
            }
        }

        public ICommand FieldHistoryReportButtonPressedCommand
        {
            get
            {
                return new CropRecordsWPF.DelegateCommand(async () =>
                {
                    var viewModel = App.NavigationState.ClientDeviceUser.CurrentUser.ServiceProvider.GetRequiredService<FieldHistoryReport_ViewModel>();
                    // Combines this screen's farm with the field currently held in the navigation
                    // state.
                    viewModel.SetApp(_farm, App.NavigationState.Field);
                    viewModel.ShowTabCloseButton = false;
                    App.DisplayWPFTabbedWindow(false, "Field History Report", ResizeMode.CanResizeWithGrip, viewModel, 1000, 600);
                });
            }
        }

        public ICommand FieldScoutingReportButtonPressedCommand
        {
            get
            {
                return new CropRecordsWPF.DelegateCommand(async () =>
                {

                });
            }
        }

        public ICommand GeneralFarmReportButtonPressedCommand
        {
            get
            {
                return new CropRecordsWPF.DelegateCommand(async () =>
                {

                });
            }
        }


        public ICommand SoilTestReportButtonPressedCommand
        {
            get
            {
                return new CropRecordsWPF.DelegateCommand(async () =>
                {

                    var viewModel = _serviceProvider.GetRequiredService<SoilTestMenu_ViewModel>();
                    // Uses App.Data.SelectedClientDeviceUser instead of the constructor's user;
                    // the next call reads _farm?.OwnedByCompany, so a null farm gives a null
                    // company instead of failing at that line, and the last argument is null.
                    var clientDeviceUser = App.Data.SelectedClientDeviceUser;

                    viewModel.ShowTabCloseButton = false;
                    viewModel.SetField(App, clientDeviceUser, _farm?.OwnedByCompany, _farm, null);
                    App.DisplayWPFTabbedWindow(true, "Soil Tests Menu", ResizeMode.CanResizeWithGrip, viewModel, 1000, 800);
                });
            }
        }

        public ICommand SprayReportButtonPressedCommand
        {
            get
            {
                return new CropRecordsWPF.DelegateCommand(async () =>
                {

                });
            }
        }

        public ICommand SwatMapsButtonPressedCommand
        {
            get
            {
                return new CropRecordsWPF.DelegateCommand(async () =>
                {

                });
            }
        }


        public ICommand TissueTestReportButtonPressedCommand
        {
            get
            {
                return new CropRecordsWPF.DelegateCommand(async () =>
                {
                    var viewModel = _serviceProvider.GetRequiredService<TissueTestMenu_ViewModel>();
                    viewModel.ShowTabCloseButton = false;
                    // Same menu pattern as soil tests but with the constructor's device user, no
                    // company argument and a null last argument.
                    viewModel.SetField(App, _clientDeviceUser, _farm, null);
                    App.DisplayWPFTabbedWindow(true, "Tissue Tests Menu", ResizeMode.CanResizeWithGrip, viewModel, 1000, 800);
                });
            }
        }



        public ICommand VariableRateMapReportButtonPressedCommand
        {
            get
            {
                return new CropRecordsWPF.DelegateCommand(async () =>
                {
                    if (!_vrEnabled)
                    {
                        App.DisplayVRNotEnabledWarning();
                        return;
                    }

                    // App is set on the view model directly, the window is shown, and only then
                    // does SetApp run; this command and the summary report are the only ones here
                    // that pass the extra trailing display arguments.
                    var viewModel = _clientDeviceUser.CurrentUser.ServiceProvider.GetRequiredService<VariableRateMapReport_ViewModel>();
                    viewModel.App = App;
                    App.DisplayWPFTabbedWindow(false, "Variable Rate Map Report", ResizeMode.CanResizeWithGrip, viewModel, 1200, 600, null, null, null, false, null, true);

                    viewModel.SetApp(App, _farm);
                });

            }
        }

        public ICommand VariableRateSummaryReportButtonPressedCommand
        {
            get
            {
                return new CropRecordsWPF.DelegateCommand(async () =>
                {

                    // No VR gate here, and ShowTabCloseButton is left at the view model's own
                    // value; SetApp receives the farm and null.
                    var viewModel = _clientDeviceUser.CurrentUser.ServiceProvider.GetRequiredService<VariableRateSummaryReport_ViewModel>();
                    viewModel.SetApp(_farm, null);
                    App.DisplayWPFTabbedWindow(true, "Variable Rate Summary Report", ResizeMode.CanResizeWithGrip, viewModel, 1200, 600, null, null, null, false, null, true);
                });
            }
        }

        public ICommand SwatAssessmentReportButtonPressedCommand
        {
            get
            {
                return new CropRecordsWPF.DelegateCommand(async () =>
                {

                });
            }
        }

        public ICommand PlantStandExportButtonPressedCommand
        {
            get
            {
                return new CropRecordsWPF.DelegateCommand(async () =>
                {
                    if (!_vrEnabled)
                    {
                        App.DisplayVRNotEnabledWarning();
                        return;
                    }

                    // Receives only App, not the farm, after passing the VR gate.
                    var viewModel = _clientDeviceUser.CurrentUser.ServiceProvider.GetRequiredService<PlantStandExporter_ViewModel>();
                    viewModel.SetApp(App);
                    App.DisplayWPFTabbedWindow(true, "Plant Stand Export", ResizeMode.CanResizeWithGrip, viewModel, 800, 800);
                });
            }
        }

        public ICommand VariableRateZoneReportButtonPressedCommand
        {
            get
            {
                return new CropRecordsWPF.DelegateCommand(async () =>
                {
                    if (!_vrEnabled)
                    {
                        App.DisplayVRNotEnabledWarning();
                        return;
                    }
                    // A null CurrentUser ends the command with no message, because the view model
                    // is resolved from that user's container.
                    var currentUser = _clientDeviceUser.CurrentUser;
                    if (currentUser == null)
                    {
                        return;
                    }

                    var viewModel = currentUser.ServiceProvider.GetRequiredService<VRZoneReportsWPF_ViewModel>();
                    viewModel.SetApp(_farm);
                    App.DisplayWPFTabbedWindow(true, "VR Zone Reports", ResizeMode.CanResizeWithGrip, viewModel, 800, 800);
                });
            }
        }

        public ICommand VariableRateExportReportButtonPressedCommand
        {
            get
            {
                return new CropRecordsWPF.DelegateCommand(async () =>
                {
                    if (!_vrEnabled)
                    {
                        App.DisplayVRNotEnabledWarning();
                        return;
                    }

                    var viewModel = _clientDeviceUser.CurrentUser.ServiceProvider.GetRequiredService<VariableRateExportReportView_ViewModel>();
                    viewModel.ShowTabCloseButton = false;
                    viewModel.Load(_farm);
                    App.DisplayWPFTabbedWindow(true, "VR Export Report", ResizeMode.CanResizeWithGrip, viewModel, 1000, 800);
                });
            }
        }

        public ICommand ThreeDMapReportButtonPressedCommand
        {
            get
            {
                return new CropRecordsWPF.DelegateCommand(async () =>
                {
                    var viewModel = _clientDeviceUser.CurrentUser.ServiceProvider.GetRequiredService<SwatMap3DReportMainView_ViewModel>();
                    viewModel.SetApp(App, _farm);
                    viewModel.ShowTabCloseButton = false;
                    App.DisplayWPFTabbedWindow(false, "3D SWAT Maps Report", ResizeMode.CanResizeWithGrip, viewModel, 1000, 600);
                });
            }
        }

        public ICommand YieldPotentialProgramButtonPressedCommand
        {
            get
            {
                return new CropRecordsWPF.DelegateCommand(async () =>
                {
                    // The current user comes from the navigation state, while the permission check
                    // below uses the _clientDeviceUser field.
                    var currentUser = App.NavigationState.ClientDeviceUser.CurrentUser;
                    if (currentUser == null)
                    {
                        return;
                    }
                    // Same rule as IsYPPUser, checked again at press time: a non-administrator
                    // without YPP editing gets no window and no message.
                    if (!CropRecordsClientDB.ClientDeviceUserSettings_Manager.HasYPPEditingEnabled(_clientDeviceUser) && !_clientDeviceUser.IsAdministrator)
                    {
                        return;
                    }

                    var viewModel = currentUser.ServiceProvider.GetRequiredService<FarmYPPOverview_ViewModel>();
                    viewModel.ShowTabCloseButton = false;
                    // Blocks on Load as the adjacent crop report does, so the overview is
                    // populated before the window is shown.
                    viewModel.Load(_farm).GetAwaiter().GetResult();
                    App.DisplayWPFTabbedWindow(true, @"s", ResizeMode.CanResizeWithGrip, viewModel, 1000, 800);
                });
            }
        }

        public ICommand FourRStewardshipReportButtonPressedCommand
        {
            get
            {
                return new CropRecordsWPF.DelegateCommand(async () =>
                {
                    // Guards on CurrentUser because the view model is resolved from that user's
                    // container; Load then receives the farm and the tab close button is left
                    // unchanged.
                    var currentUser = _clientDeviceUser.CurrentUser;
                    if (currentUser == null)
                    {
                        return;
                    }

                    var viewModel = currentUser.ServiceProvider.GetRequiredService<StewardshipReport_ViewModel>();
                    viewModel.Load(_farm);
                    App.DisplayWPFTabbedWindow(true, "4R Stewardship Report", ResizeMode.CanResizeWithGrip, viewModel, 1000, 800);
                });
            }
        }

        public ICommand FarmSettingsButtonPressedCommand
        {
            get
            {
                return new CropRecordsWPF.DelegateCommand(async () =>
                {
                    // Same CurrentUser guard; the settings view receives the app, the device user
                    // and the farm.
                    var currentUser = _clientDeviceUser.CurrentUser;
                    if (currentUser == null)
                    {
                        return;
                    }

                    var viewModel = currentUser.ServiceProvider.GetRequiredService<FarmSettings_View_ViewModel>();
                    viewModel.SetFarm(App, _clientDeviceUser, _farm);
                    viewModel.ShowTabCloseButton = false;
                    App.DisplayWPFTabbedWindow(true, "Farm Settings", ResizeMode.CanResizeWithGrip, viewModel, 1000, 800);
                });
            }
        }


        public ICommand FarmUsersButtonPressedCommand
        {
            get
            {
                return new CropRecordsWPF.DelegateCommand(async () =>
                {
                    // Same CurrentUser guard; this view receives only the farm.
                    var currentUser = _clientDeviceUser.CurrentUser;
                    if (currentUser == null)
                    {
                        return;
                    }

                    var viewModel = currentUser.ServiceProvider.GetRequiredService<FarmUsers_View_ViewModel>();
                    viewModel.SetFarm(_farm);
                    viewModel.ShowTabCloseButton = false;
                    App.DisplayWPFTabbedWindow(true, "Farm Users", ResizeMode.CanResizeWithGrip, viewModel, 1000, 800);
                });
            }
        }

        public ICommand FarmSharingButtonPressedCommand
        {
            get
            {
                return new CropRecordsWPF.DelegateCommand(async () =>
                {
                    // Resolved from the injected container, so no CurrentUser guard is needed
                    // before it opens with the app and farm.
                    var viewModel = _serviceProvider.GetRequiredService<FarmSharing_ViewModel>();
                    viewModel.SetApp(App, _farm);
                    viewModel.ShowTabCloseButton = false;
                    App.DisplayWPFTabbedWindow(true, "Farm Sharing", ResizeMode.CanResizeWithGrip, viewModel, 1000, 800);
                });
            }
        }

        public ICommand VRSettingsButtonPressedCommand
        {
            get
            {
                return new CropRecordsWPF.DelegateCommand(async () =>
                {
                    // VR gate on the snapshot taken in SetFarm, as in the equipment commands.
                    if (!_vrEnabled)
                    {
                        App.DisplayVRNotEnabledWarning();
                        return;
                    }

                    var viewModel = _serviceProvider.GetRequiredService<FarmVariableRateSettingsView_ViewModel>();
                    viewModel.SetApp(App, _farm);
                    viewModel.ShowTabCloseButton = false;
                    App.DisplayWPFTabbedWindow(true, "Farm VR Settings", ResizeMode.CanResizeWithGrip, viewModel, 1000, 800);
                });
            }
        }

        public ICommand FarmGrowerSettingsButtonPressedCommand
        {
            get
            {
                return new CropRecordsWPF.DelegateCommand(async () =>
                {
                    // Opens the settings menu as a dialog through the injected navigator instead
                    // of going through DisplayWPFTabbedWindow.
                    _farmSettingsMenuViewTabNavigator.DisplayFarmSettingsMenuDialog(_farm);
                });
            }
        }
        #endregion

        #region Events
        /// <summary>
        /// Adds no subscriptions of its own and defers to the base class.
        /// </summary>
        public override void SubscribeEvents()
        {
            base.SubscribeEvents();

        }

        /// <summary>
        /// Removes no subscriptions of its own; only the base class unsubscribes.
        /// </summary>
        public override void UnsubscribeEvents()
        {

            base.UnsubscribeEvents();

        }


        /// <summary>
        /// Empties the Fields binding list first, then lets the base class finish disposal.
        /// </summary>
        public override void Dispose()
        {
            CropRecordsWPF.ViewModelBase_Manager.ClearBindingList(Fields);
            base.Dispose();
        }

        #endregion //Events
    }
}

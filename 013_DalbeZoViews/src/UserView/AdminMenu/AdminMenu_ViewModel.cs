/*
 * Backs the admin menu view. Each command property opens one admin screen by calling an injected
 * tab navigator with this view model's TabbedView, and some screens also receive the current
 * device user. The constructor only stores what it is given. SetApp supplies App, which the
 * approval command needs, and refreshes the debug flag for bindings. All command properties but
 * one build a new command object on each read; the EULA command is cached. A few commands are
 * diagnostics: one toggles tab highlighting, one calls two server test requests and then breaks
 * into the debugger, and one logs an exception thrown on purpose.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Windows.Input;
using DalbeZo;
using CropRecordsClientDB;
using CropRecordsPCL;
using SQLite;
using System.Resources;
using GongSolutions.Wpf.DragDrop;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.Logging;
using DalbeZo.Views.UserView.AdminApproveUserDeletion;
using DalbeZo.Views.Admin;
using DalbeZo.Views.MainWPF.TabbedView;
using DalbeZo.Views.Admin.AdminAdditionalFarmServices;
using DalbeZo.Views.Admin.AdminInvoicing.AdminInvoicingOverview;
using DalbeZo.Views.Admin.AdminTaskBusMessages;
using DalbeZo.Views.Admin.AdminEra5Data;
using DalbeZo.Views.Admin.AdminEra5Diagnostics;
using DalbeZo.Views.Admin.AdminSentinelImageryService;
using DalbeZo.Views.Admin.AdminSwatGraph;
using DalbeZo.Views.Invoices.EditInvoicePriceLists;
using System.Diagnostics.CodeAnalysis;
using DalbeZo.Views.Admin.ElnoRexAdmin;
using CropRecordsWPF;
using DalbeZo.Views.UserView.AdminJohnDeere;
using DalbeZo.Views.UserView.AdminSystemFarms;
using DalbeZo.Views.UserView.AdminSystemStats;
using DalbeZo.Views.UserView.AdminUserManagement;

namespace DalbeZo.Views.UserView.AdminMenu
{
    [SRDITransient]
    public class AdminMenu_ViewModel: ViewModelBase
    {

        public override Type WPFViewType()
        {
            return typeof(AdminMenu_View);
        }

        /// <summary>
        /// Each navigator is held for the lifetime of this view model, and its Display method
        /// places its screen in the TabbedView passed in from here.
        /// </summary>
        private readonly AdminCropRecordsPricing_TabNavigator _adminCropRecordsPricingTabNavigator;
        private readonly AdminSwatMaps_TabNavigator _adminSwatMapsTabNavigator;
        private readonly AdminSystemFarms_TabNavigator _adminSystemFarmsTabNavigator;
        private readonly EditInvoicePriceLists_TabNavigator _editInvoicePriceListsTabNavigator;
        private readonly EulaManagementPageTabNavigator _eulaManagementPageTabNavigator;
        private readonly SoilSamplingPointsTestView_TabNavigator _soilSamplingPointsTestViewTabNavigator;

        private readonly AdminYppTabNavigator _adminYppTabNavigator;
        private readonly AdminYieldGoalGeneratorSetupTabNavigator _adminYieldGoalGeneratorSetupTabNavigator;
        private readonly AdminClimateFieldView_TabNavigator _climateFieldViewTabNavigator;
        private readonly AdminConsultantGroupManagement_TabNavigator _consultantGroupManagementTabNavigator;
        private readonly AdminSystemStats_TabNavigator _adminSystemStatsTabNavigator;
        private readonly AdminJohnDeere_TabNavigator _adminJohnDeereTabNavigator;
        private readonly AdminSWATCertified_TabNavigator _adminSwatCertifiedTabNavigator;
        private readonly AdminQualeVex_TabNavigator _adminQualeVexTabNavigator;
        private readonly AdminUserManagement_TabNavigator _adminUserManagementTabNavigator;
        private readonly DalbeZo.Views.Admin.AdminInvoicing.AdminInvoicingOverview.AdminInvoicingOverview_TabNavigator _adminInvoicingOverviewTabNavigator;
        private readonly DalbeZo.Views.Admin.AdminAdditionalFarmServices.AdminAdditionalFarmServices_TabNavigator _adminAdditionalFarmServicesTabNavigator;
        private readonly DalbeZo.Views.Admin.AdminTaskBusMessages.AdminTaskBusMessages_TabNavigator _adminTaskBusMessagesTabNavigator;
        private readonly DalbeZo.Views.Admin.AdminEra5Data.AdminEra5Data_TabNavigator _adminEra5DataTabNavigator;
        private readonly DalbeZo.Views.Admin.AdminEra5Diagnostics.AdminEra5Diagnostics_TabNavigator _adminEra5DiagnosticsTabNavigator;
        private readonly DalbeZo.Views.Admin.AdminSentinelImageryService.AdminSentinelImageryService_TabNavigator _adminSentinelImageryServiceTabNavigator;
        private readonly DalbeZo.Views.Admin.AdminSwatGraph.AdminSwatGraph_TabNavigator _adminSwatGraphTabNavigator;

        /// <summary>
        /// Used only by TestILoggerCommand.
        /// </summary>
        private readonly ILogger<AdminMenu_ViewModel> _logger;

        /// <summary>
        /// Passed to the navigators that need user context. Its CurrentUser.ServiceProvider also
        /// supplies the ElnoRex debug view model.
        /// </summary>
        private ClientDeviceUser _clientDeviceUser;
        /// <summary>
        /// Read only by TestSimpleRequestCommand, for its two test requests.
        /// </summary>
        private CropRecordsPCL.ServerConnection.MELLAREXServerConnection _serverConnection;
        /// <summary>
        /// Resolves a new user-deletion approval view model on each run of that command.
        /// </summary>
        private readonly IServiceProvider _serviceProvider;              

        /// <summary>
        /// Stays false until SetApp reads GlobalFlags.IsDebug.
        /// </summary>
        private bool _isDebug;
        
        /// <summary>
        /// Every argument is stored as given; nothing is loaded, requested or displayed until
        /// SetApp or a command runs.
        /// </summary>
        public AdminMenu_ViewModel(ClientDeviceUser clientDeviceUser, CropRecordsPCL.ServerConnection.MELLAREXServerConnection serverConnection, 
            AdminYppTabNavigator adminYppTabNavigator,
            AdminClimateFieldView_TabNavigator climateFieldViewTabNavigator,
            AdminConsultantGroupManagement_TabNavigator consultantGroupManagementTabNavigator,
            AdminSystemStats_TabNavigator adminSystemStatsTabNavigator,
            AdminJohnDeere_TabNavigator adminJohnDeereTabNavigator,
            AdminSWATCertified_TabNavigator adminSwatCertifiedTabNavigator, AdminQualeVex_TabNavigator adminQualeVexTabNavigator,
            AdminUserManagement_TabNavigator adminUserManagementTabNavigator,
            DalbeZo.Views.Admin.AdminInvoicing.AdminInvoicingOverview.AdminInvoicingOverview_TabNavigator adminInvoicingOverviewTabNavigator,
            AdminAdditionalFarmServices_TabNavigator adminAdditionalFarmServicesTabNavigator,
            AdminTaskBusMessages_TabNavigator adminTaskBusMessagesTabNavigator,
            AdminEra5Data_TabNavigator adminEra5DataTabNavigator,
            AdminEra5Diagnostics_TabNavigator adminEra5DiagnosticsTabNavigator,
            AdminSentinelImageryService_TabNavigator adminSentinelImageryServiceTabNavigator,
            AdminSwatGraph_TabNavigator adminSwatGraphTabNavigator,
            ILogger<AdminMenu_ViewModel> logger,
            AdminYieldGoalGeneratorSetupTabNavigator adminYieldGoalGeneratorSetupTabNavigator,
            AdminCropRecordsPricing_TabNavigator adminCropRecordsPricingTabNavigator,
            AdminSwatMaps_TabNavigator adminSwatMapsTabNavigator,
            AdminSystemFarms_TabNavigator adminSystemFarmsTabNavigator,
            EditInvoicePriceLists_TabNavigator editInvoicePriceListsTabNavigator,
            EulaManagementPageTabNavigator eulaManagementPageTabNavigator,
            SoilSamplingPointsTestView_TabNavigator soilSamplingPointsTestViewTabNavigator,
            IServiceProvider serviceProvider
            )
        {
            _serviceProvider = serviceProvider;

            _adminCropRecordsPricingTabNavigator = adminCropRecordsPricingTabNavigator;
            _adminSwatMapsTabNavigator = adminSwatMapsTabNavigator;
            _adminSystemFarmsTabNavigator = adminSystemFarmsTabNavigator;
            _editInvoicePriceListsTabNavigator = editInvoicePriceListsTabNavigator;
            _eulaManagementPageTabNavigator = eulaManagementPageTabNavigator;
            _soilSamplingPointsTestViewTabNavigator = soilSamplingPointsTestViewTabNavigator;

            _clientDeviceUser = clientDeviceUser;
            _serverConnection = serverConnection;
            _adminYppTabNavigator = adminYppTabNavigator;
            _climateFieldViewTabNavigator = climateFieldViewTabNavigator;
            _consultantGroupManagementTabNavigator = consultantGroupManagementTabNavigator;
            _adminSystemStatsTabNavigator = adminSystemStatsTabNavigator;
            _adminJohnDeereTabNavigator = adminJohnDeereTabNavigator;
            _adminSwatCertifiedTabNavigator = adminSwatCertifiedTabNavigator;
            _adminQualeVexTabNavigator = adminQualeVexTabNavigator;
            _adminUserManagementTabNavigator = adminUserManagementTabNavigator;
            _adminInvoicingOverviewTabNavigator = adminInvoicingOverviewTabNavigator;
            _adminAdditionalFarmServicesTabNavigator = adminAdditionalFarmServicesTabNavigator;
            _adminTaskBusMessagesTabNavigator = adminTaskBusMessagesTabNavigator;
            _adminEra5DataTabNavigator = adminEra5DataTabNavigator;
            _adminEra5DiagnosticsTabNavigator = adminEra5DiagnosticsTabNavigator;
            _adminSentinelImageryServiceTabNavigator = adminSentinelImageryServiceTabNavigator;
            _adminSwatGraphTabNavigator = adminSwatGraphTabNavigator;
            _adminYieldGoalGeneratorSetupTabNavigator = adminYieldGoalGeneratorSetupTabNavigator;
            _logger = logger;
            this.HeaderText = "Admin Menu";
        }

        /// <summary>
        /// Read-only for bindings; SetApp changes the field and then raises the notification so
        /// bound views read the new value.
        /// </summary>
        public bool IsDebug
        {
            get 
            { 
                return _isDebug; 
            }
        }

        /// <summary>
        /// ApproveUserDeletionCommand reads App.MainForm, so this must run before that command is
        /// used.
        /// </summary>
        public void SetApp(CropRecordsApp app)
        {
            App = app;
            _isDebug = GlobalFlags.IsDebug();
            RaisePropertyChanged(nameof(IsDebug));
        }

        /// <summary>
        /// Like most commands here, this expression-bodied property builds a new DelegateCommand on
        /// every get; the command captures this instance and holds no other state.
        /// </summary>
        public ICommand SystemUsersCommand => new DelegateCommand(() =>
        {
            _adminUserManagementTabNavigator.DisplayAdminUserManagement(TabbedView);
        });

        /// <summary>
        /// Opens a separate tabbed window 50 units smaller than the main form in each dimension;
        /// for example, a 1280x800 form gives a 1230x750 window.
        /// </summary>
        public ICommand ApproveUserDeletionCommand => new DelegateCommand(async () =>
        {
            int Width = App.MainForm.Width - 50;
            int Height = App.MainForm.Height - 50;

            // A fresh view model is resolved on each run, and its deletion statuses are awaited
            // before the window is shown, so the window opens already filled.
            var viewModel = _serviceProvider.GetRequiredService<ApproveUserDeletion_View_ViewModel>();
            viewModel.SetApp(App);
            await viewModel.GetDeletionStatuses();

            // Set before DisplayWPFTabbedWindow so the screen is created without a close button on
            // its tab.
            viewModel.ShowTabCloseButton = false;
            App.DisplayWPFTabbedWindow(true, "Admin User Deletion Approval", ResizeMode.CanResizeWithGrip, viewModel, Width, Height);
        });
        

        /// <summary>
        /// The commands below share one pattern: each passes this.TabbedView to the matching
        /// navigator and leaves the creation and placement of the tab to it.
        /// </summary>
        public ICommand SystemFarmsCommand => new DelegateCommand(() =>
        {
            _adminSystemFarmsTabNavigator.DisplayAdminSystemFarms(this.TabbedView);
        });

        public ICommand SystemConsultantGroupsCommand => new DelegateCommand(() =>
        {
            _consultantGroupManagementTabNavigator.DisplayAdminConsultantGroupManagement(this.TabbedView);
        });

        public ICommand SystemStatsCommand => new DelegateCommand(() =>
        {
            _adminSystemStatsTabNavigator.DisplayAdminSystemStats(this.TabbedView);
        });

        public ICommand SoilSamplingPointsCommand => new DelegateCommand(() =>
        {
            _soilSamplingPointsTestViewTabNavigator.DisplaySoilSamplingPointsTestView(this.TabbedView);
        });

        /// <summary>
        /// Flips this view model's HighlightTabHeader, so running it twice restores the original
        /// state.
        /// </summary>
        public ICommand TabTestCommand => new DelegateCommand(() =>
        {
            this.HighlightTabHeader = !this.HighlightTabHeader;
        });

        public ICommand CropRecordsPricingCommand => new DelegateCommand(() =>
        {
            _adminCropRecordsPricingTabNavigator.DisplayAdminCropRecordsPricing(this.TabbedView);
        });

        public ICommand SwatMapsCommand => new DelegateCommand(() =>
        {
            _adminSwatMapsTabNavigator.DisplayAdminSwatMaps(this.TabbedView);
        });

        public ICommand ClimateFieldViewCommand => new DelegateCommand(() =>
        {
            _climateFieldViewTabNavigator.DisplayAdminClimateFieldView(this.TabbedView);
        });

        public ICommand JohnDeereCommand => new DelegateCommand(() =>
        {
            _adminJohnDeereTabNavigator.DisplayAdminJohnDeere(this.TabbedView);
        });

        public ICommand SWATCertifiedCommand => new DelegateCommand(() =>
        {
            _adminSwatCertifiedTabNavigator.DisplayAdminSWATCertified(this.TabbedView);
        });

        public ICommand QualeVexCommand => new DelegateCommand(() =>
        {
            _adminQualeVexTabNavigator.DisplayAdminQualeVex(this.TabbedView);
        });

        /// <summary>
        /// Backing field for the only cached command here: ??= creates the RelayCommand on the
        /// first read and returns the same instance after that.
        /// </summary>
        private ICommand _eulaManagementPageCommand;

        /// <summary>
        /// The command parameter is ignored. The navigator also gets the current user, and its
        /// display task is awaited inside the handler.
        /// </summary>
        public ICommand EulaManagementPageCommand => _eulaManagementPageCommand ??= new RelayCommand<object>(async (param) =>
        {
            await _eulaManagementPageTabNavigator.DisplayEulaManagementPage(this.TabbedView, _clientDeviceUser);
        });

        public ICommand InvoicingOverviewCommand => new DelegateCommand(() =>
        {
            _adminInvoicingOverviewTabNavigator.DisplayAdminInvoicingOverview(this.TabbedView);
        });


        public ICommand AdditionalFarmServicesCommand => new DelegateCommand(() =>
        {
            _adminAdditionalFarmServicesTabNavigator.DisplayAdminAdditionalFarmServices(this.TabbedView);
        });

        /// <summary>
        /// Same pattern as above, written as a single-expression lambda.
        /// </summary>
        public ICommand PriceListsCommand => new DelegateCommand(() => _editInvoicePriceListsTabNavigator.DisplayEditInvoicePriceLists(this.TabbedView));

        /// <summary>
        /// Diagnostic: awaits a sample server call and then the user-settings request. Both results
        /// are kept only in locals, so they can be inspected at the Debugger.Break that follows.
        /// </summary>
        public ICommand TestSimpleRequestCommand => new DelegateCommand(async () =>
        {
            var lReturnMessage = await CropRecordsPCL.ServerConnection.TestSimple.GetSimpleExample1(_serverConnection, "name1");

            var lServerUserSettings = await CropRecordsPCL.Sync.UserSettings.GetUsersSettings_V1.GetUserSettingsV1(_serverConnection);

            Debugger.Break();
        });

        /// <summary>
        /// Throws and immediately catches an exception so that an error entry with the exception
        /// passes through the logger. The null-conditional call skips logging if no logger is
        /// present.
        /// </summary>
        public ICommand TestILoggerCommand => new DelegateCommand(async () =>
        {
            try
            {
                string msg = "This is a test ILogger message";
                throw new Exception(msg);
            }
            catch (Exception e)
            {
                _logger?.LogError(e, "TestILoggerCommand");
            }
        });

        /// <summary>
        /// The YPP, yield goal, SWAT graph, ERA5 and Sentinel screens all receive the current
        /// device user along with the TabbedView.
        /// </summary>
        public ICommand AdminYppCommand => new DelegateCommand(() =>
        {
            _adminYppTabNavigator.DisplayAdminYpp(this.TabbedView, _clientDeviceUser);
        });

        public ICommand AdminYieldGoalGeneratorCommand => new DelegateCommand(async () =>
        {
            await _adminYieldGoalGeneratorSetupTabNavigator.DisplayAdminYieldGoalGeneratorSetup(this.TabbedView, _clientDeviceUser);
        });

        /// <summary>
        /// Unlike the other screens, this view model comes from the current user's own service
        /// provider, and this command adds it to TabbedView itself.
        /// </summary>
        public ICommand ElnoRexDebugCommand => new DelegateCommand(() =>
        {
            var view_model = _clientDeviceUser.CurrentUser.ServiceProvider.GetRequiredService<ElnoRexDebugViewModel>();
            // Assigned before AddDocument, so the view model already refers to its container when
            // it is added.
            view_model.TabbedView = this.TabbedView;

            TabbedView.AddDocument(view_model, "elnorex 3d debug");
            // Load is started without being awaited, so the tab appears at once and loading
            // continues afterwards.
            view_model.Load().FireAndForgetSafeAsync();
        });

        public ICommand TaskBusMessagesCommand => new DelegateCommand(() =>
        {
            _adminTaskBusMessagesTabNavigator.DisplayAdminTaskBusMessages(this.TabbedView);
        });

        public ICommand SwatGraphCommand => new DelegateCommand(() =>
        {
            _adminSwatGraphTabNavigator.DisplayAdminSwatGraph(this.TabbedView, this._clientDeviceUser);
        });

        public ICommand Era5DataCommand => new DelegateCommand(() =>
        {
            _adminEra5DataTabNavigator.DisplayAdminEra5Data(this.TabbedView, _clientDeviceUser);
        });

        public ICommand Era5DiagnosticsCommand => new DelegateCommand(() =>
        {
            _adminEra5DiagnosticsTabNavigator.DisplayAdminEra5Diagnostics(this.TabbedView, _clientDeviceUser);
        });

        public ICommand SentinelImageryServiceCommand => new DelegateCommand(() =>
        {
            _adminSentinelImageryServiceTabNavigator.DisplayAdminSentinelImageryService(this.TabbedView, _clientDeviceUser);
        });
    }
}

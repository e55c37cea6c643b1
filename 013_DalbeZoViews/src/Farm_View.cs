/*
 * Shows one farm as a header with the farm name, a command tree on the left and a
 * fields-and-work-orders editor docked in the right panel. RefreshData reloads the farm from the
 * local database, picks the right-panel subscreen from a string parameter, and prunes tree nodes
 * by release state and user rights. Double-clicking a node dispatches on its Name. Most cases open
 * a WPF tabbed window whose view model comes from the current user's service provider. Others save
 * navigation state and switch the main screen. AppSet must run first: it restores splitter
 * positions that CleanUp later compares and saves, and it creates the farm-changed handler that
 * SetActive, SetInactive and Dispose subscribe or remove.
 */
using System;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Forms;
using CropRecordsPCL.ServerConnection;
using CropRecordsPCL.Sync;
using Microsoft.Extensions.DependencyInjection;
using ReactiveUI;
using ResizeMode = System.Windows.ResizeMode;

// ReSharper disable AsyncVoidMethod

// ReSharper disable UnusedVariable

namespace DalbeZo.Views
{
    /// <summary>
    /// Hosts the farm screen inside the app shell: the base class supplies App, SubScreenName and
    /// the lifecycle overrides (AppSet, SetActive, SetInactive, RefreshData, CleanUp) that the
    /// shell calls.
    /// </summary>
    public class Farm_View : CRUserControl
    {
        //5/8/2017 - event for when the farmid changes. used to lie sure that the user control still has theright value. Event is defined on the Navigation State class.
        NavigationState.FarmIDChangedEventHandler farmidchangedeventhandler;

        /// <summary>
        /// The control currently docked in the right panel, or null; ShowInRightPanel sets it,
        /// ClearRightPanel disposes and clears it, and UpButtonPressed forwards to it first.
        /// </summary>
        Farm_UserControl _SelectedScreen;
        /// <summary>
        /// Copy of NavigationState.VREnabled taken on each RefreshData; the VR-gated display
        /// methods read this copy, so a change to the flag is not seen until the next refresh.
        /// </summary>
        bool vrEnabled;
        /// <summary>
        /// Result of the last SWAT certification check made when the 4R Stewardship Report node is
        /// opened.
        /// </summary>
        bool _swatCertified;
        /// <summary>
        /// Splitter positions read from settings in AppSet; CleanUp writes a setting back only when
        /// the live position differs from these.
        /// </summary>
        int _startSplitterDistance;
        int _startSplitContainer1SplitterDistance;

        /// <summary>
        /// Designer-owned container and controls created in InitializeComponent; components is
        /// disposed in Dispose.
        /// </summary>
        private System.ComponentModel.IContainer components;
        private SplitContainer splitContainer1;
        private Label labelFarmName;
        private ImageList imageList1;
        private TreeView treeView1;
        private SplitContainer splitContainerLeftRight;

        public Farm_View()
        {
            // Builds the split layout and the full command tree; nodes are pruned later by
            // RefreshData, not here.
            InitializeComponent();
        }
        #region disposing

        protected override void Dispose(bool disposing)
        {
            // Disposes designer components, then removes the farm-changed handler. While
            // subscribed, NavigationState holds a delegate to this control, so a disposed view
            // would otherwise keep receiving RefreshData calls.
            if (disposing && components != null)
            {
                components.Dispose();
            }

            if (disposing)
            {
                UnSubscribeEventHandlers();
            }

            base.Dispose(disposing);
        }

        #endregion //disposing

        #region Top Record Nav

        public override void BackButtonPressed()
        {
            App.NavigateBack();
        }

        public override void UpButtonPressed()
        {
            // The right-panel control gets first chance at the up key; it returns true when it has
            // handled it.
            var HandledUpKey = false;

            if (_SelectedScreen != null)
            {
                HandledUpKey = _SelectedScreen.UpButtonPressed();
            }

            if (HandledUpKey == false)
            {
                // Navigation state is saved before the screen switch, as in the other
                // screen-switching methods here.
                App.SaveNavigationState();
                App.Display_User_View();
            }
        }

        public override void ForwardButtonPressed()
        {
            App.NavigateForward();
        }

        #endregion Top Record Nav

        #region public Functions

        public override void AppSet()
        {
            // Expands every level so all commands are visible at once; RefreshData later removes
            // nodes from this expanded tree.
            treeView1.ExpandAll();

            // Restores the splitter positions CleanUp persisted last time and keeps them for
            // comparison.
            _startSplitterDistance = Properties.Settings.Default.FarmViewSplitterDistance;
            _startSplitContainer1SplitterDistance =
                Properties.Settings.Default.FarmViewSplitContainer1SplitterDistance;

            splitContainerLeftRight.SplitterDistance = _startSplitterDistance;
            splitContainer1.SplitterDistance = _startSplitContainer1SplitterDistance;

            //5/8/2017 - farmid changed event handler.this has to be subscribed when the app is set. 
            if (farmidchangedeventhandler == null)
            {
                // Created only once; SetActive and UnSubscribeEventHandlers test this field for
                // null to learn whether AppSet has run.
                farmidchangedeventhandler = NavigationState_FarmIDChanged;
            }
            // Removing before adding keeps exactly one subscription even when AppSet runs
            // repeatedly; removing a handler that is not subscribed does nothing under standard
            // event semantics.
            App.NavigationState.FarmIDChanged -= farmidchangedeventhandler;
            App.NavigationState.FarmIDChanged += farmidchangedeventhandler;
        }

        public override void SetInactive()
        {
            // Leaving the screen drops the farm-changed subscription so farm changes made
            // elsewhere do not refresh a hidden view.
            UnSubscribeEventHandlers();
        }

        //5/8/2017 - we have to subscribe to and unsubscribe from the farmidchanged event. we get a memoryless error otherwise.

        public void UnSubscribeEventHandlers()
        {
            // Null means AppSet never ran, so nothing was subscribed.
            if (farmidchangedeventhandler != null)
            {
                App.NavigationState.FarmIDChanged -= farmidchangedeventhandler;
            }
        }

        /// <summary>
        /// Re-subscribes on return to the screen, but only after AppSet has created the handler;
        /// the remove-then-add pair again prevents a double subscription.
        /// </summary>
        public override void SetActive()
        {
            //make sure the event is unsubscribed

            if (farmidchangedeventhandler != null)
            {
                App.NavigationState.FarmIDChanged -= farmidchangedeventhandler;
                App.NavigationState.FarmIDChanged += farmidchangedeventhandler;
            }
        }

        public override FarmAndFieldPicker.FarmAndFieldPickerMode FarmAndFieldPickerMode()
        {
            // Reports Farm mode to whoever consumes the FarmAndFieldPickerMode override.
            return DalbeZo.Views.FarmAndFieldPicker.FarmAndFieldPickerMode.Farm;
        }

        public override void RefreshData(string ScreenParameter)
        {
            // Cached here for the VR-gated display methods.
            vrEnabled = App.NavigationState.VREnabled;

            // Supplies the database connection info and the permission flags checked below.
            var user = App.Data.SelectedClientDeviceUser;

            //we have to load the farm because the farm passed may not be curently syinced with us. if we edited the farm on the web site without syncing first the 
            //data does not get updated on our end to reflect the change.
            var Farm = new CropRecordsClientDB.Farm_Desktop(user.dbinfo, App.NavigationState.FarmID);
            labelFarmName.Text = Farm.FarmName;

            var UserIsAdmin = user.IsAdministrator;

            // Matches on enum member names, e.g. "Harvest" selects DisplayHarvest. Undefined, and
            // any string that matches no member, falls back to the crops subscreen.
            if (ScreenParameter == Farm_View_SubScreenType.Undefined.ToString())
            {
                DisplayCrops();
            }
            else
            {
                if (ScreenParameter == Farm_View_SubScreenType.Crops.ToString())
                {
                    DisplayCrops();
                }
                else
                {
                    if (ScreenParameter == Farm_View_SubScreenType.Seed.ToString())
                    {
                        DisplaySeed();
                    }
                    else
                    {
                        if (ScreenParameter == Farm_View_SubScreenType.Spraying.ToString())
                        {
                            DisplaySpraying();
                        }
                        else
                        {
                            if (ScreenParameter == Farm_View_SubScreenType.Fertilizing.ToString())
                            {
                                DisplayFertilizing();
                            }
                            else
                            {
                                if (ScreenParameter == Farm_View_SubScreenType.FieldWork.ToString())
                                {
                                    DisplayFieldWork();
                                }
                                else
                                {
                                    if (ScreenParameter == Farm_View_SubScreenType.VariableRate.ToString())
                                    {
                                        DisplayVariableRate();
                                    }
                                    else
                                    {
                                        if (ScreenParameter == Farm_View_SubScreenType.Harvest.ToString())
                                        {
                                            DisplayHarvest();
                                        }
                                        else
                                        {
                                            if (ScreenParameter == Farm_View_SubScreenType.Scouting.ToString())
                                            {
                                                DisplayScouting();
                                            }
                                            else
                                            {
                                                DisplayCrops();
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }

            // Root nodes are found by their display Text, so these strings must match the texts
            // set in InitializeComponent; children below are found the same way.
            var FarmInfoNode = treeView1.Nodes.OfType<TreeNode>().FirstOrDefault(node => node.Text == "Farm Information");
            var ActionsNode = treeView1.Nodes.OfType<TreeNode>().FirstOrDefault(node => node.Text == "Actions");
            var ReportsNode = treeView1.Nodes.OfType<TreeNode>().FirstOrDefault(node => node.Text == "Reports");
            var LogisticsNode = treeView1.Nodes.OfType<TreeNode>().FirstOrDefault(node => node.Text == "Logistics");

            //if the application is for the public release version. disable anything not ready for release.
            if (App.NavigationState.AppReleaseState > ReleaseState.Internal)
            {
                //remove any node from the tree that is not released and should not be avalable to clients
                var Node = FarmInfoNode.Nodes.OfType<TreeNode>().FirstOrDefault(node => node.Text == "Inventory");
                // TreeNodeCollection.Remove detaches the node from its own parent, so a child of
                // Farm Information is removed even though the call goes through the root
                // collection. A later refresh finds no such node and skips it.
                if (Node != null) treeView1.Nodes.Remove(Node);

                Node = ReportsNode.Nodes.OfType<TreeNode>().FirstOrDefault(node => node.Text == "SWAT Maps");
                if (Node != null) treeView1.Nodes.Remove(Node);

                Node = ReportsNode.Nodes.OfType<TreeNode>().FirstOrDefault(node => node.Text == "Bay Maps");
                if (Node != null) treeView1.Nodes.Remove(Node);

                Node = ReportsNode.Nodes.OfType<TreeNode>().FirstOrDefault(node => node.Text == "Plant Stand Report WPF");
                if (Node != null) treeView1.Nodes.Remove(Node);

                Node = ReportsNode.Nodes.OfType<TreeNode>().FirstOrDefault(node => node.Text == "Variable Rate Zone Report WPF");
                if (Node != null) treeView1.Nodes.Remove(Node);

                Node = ReportsNode.Nodes.OfType<TreeNode>().FirstOrDefault(node => node.Text == "Field Scouting Report WPF");
                if (Node != null) treeView1.Nodes.Remove(Node);

                Node = ReportsNode.Nodes.OfType<TreeNode>().FirstOrDefault(node => node.Text == "Variable Map Report WPF");
                if (Node != null) treeView1.Nodes.Remove(Node);

                Node = LogisticsNode.Nodes.OfType<TreeNode>().FirstOrDefault(node => node.Text == "Swat Maps Logistics");

                // In non-internal releases this node stays only for users with the SWAT map
                // builder enabled; internal builds keep it for everyone.
                if ((Node != null) && !user.SwatMapBuilderEnabled)
                {
                    treeView1.Nodes.Remove(Node);
                }
            }

            // Applies at any release state: users who are not administrators lose the
            // prescriptions command.
            if (!UserIsAdmin)
            {
                {
                    var Node = ActionsNode.Nodes.OfType<TreeNode>().FirstOrDefault(node => node.Text == "Create VR Prescriptions");
                    if (Node != null) treeView1.Nodes.Remove(Node);
                }
            }

            //YPPGEO-74 set permissions on YPP tabs if user is admin.
            var YPPEditingEnabled = user.IsAdministrator ||
                                    CropRecordsClientDB.ClientDeviceUserSettings_Manager.HasYPPEditingEnabled(user);

            // YPP editing counts as enabled for administrators or for users whose settings enable
            // it; otherwise both YPP nodes are removed.
            if (!YPPEditingEnabled)
            {
                var Node = FarmInfoNode.Nodes.OfType<TreeNode>().FirstOrDefault(node => node.Text == "YA Income and Expense");
                if (Node != null) treeView1.Nodes.Remove(Node);


                Node = ReportsNode.Nodes.OfType<TreeNode>().FirstOrDefault(node => node.Text == "Yield Analytics Editor");
                if (Node != null) treeView1.Nodes.Remove(Node);
            }
        }
        #endregion //public Functions

        #region Loading Data

        /// <summary>
        /// The FarmID argument is ignored; RefreshData reads the new id from NavigationState.
        /// SubScreenName is passed so the right panel reopens on the same subscreen, e.g. Spraying
        /// stays Spraying.
        /// </summary>
        private void NavigationState_FarmIDChanged(Guid FarmID)
        {
            RefreshData(SubScreenName);
        }


        #endregion //Loading Data
        #region control events


        /// <summary>
        /// Dispatches on the selected node's Name, which is set in InitializeComponent
        /// independently of the visible Text. Parent nodes such as NodeFarm or NodeReports have no
        /// case, so double-clicking them opens nothing.
        /// </summary>
        private async void treeView1_DoubleClick(object sender, EventArgs e)
        {
            // A double-click with no node selected does nothing.
            if (treeView1.SelectedNode != null)
            {
                switch (treeView1.SelectedNode.Name)
                {
                    case "NodeAdjacentCropReport":
                        DisplayAdjacentCropsReportView();
                        break;
                    case "NodeBlends":
                        DisplayBlendsView();
                        break;
                    case "NodeBayMaps":
                        DisplayBayMapsView();
                        break;
                    case "NodeCropReport":
                        DisplayCropReportView();
                        break;
                    case "NodeCrops":
                        DisplayFarmCropsView();
                        break;
                    case "NodeFarmEquipment":
                        DisplayFarmEquipmentView();
                        break;
                    case "NodeFarmMapReport":
                        DisplayFarmMapReportView();
                        break;
                    case "NodeFarmMaps":
                        DisplayFarmMapsView2();
                        break;
                    case "NodeFarmNotes":
                        DisplayFarmNotes2View();
                        break;
                    case "NodeFarmSettings":
                        DisplayFarmSettingsView();
                        break;
                    case "NodeFarmSharing":
                        DisplayFarmSharingView();
                        break;
                    case "NodeFarmUsers":
                        DisplayFarmUsersView();
                        break;
                    case "NodeFertilityPlan":
                        DisplayFertilityPlanView();
                        break;
                    case "NodeFertilizer":
                        DisplayFertilizerView();
                        break;
                    case "NodeSwatMaps":
                        DisplaySwatMapsView();
                        break;
                    case "NodeProductPrices":
                        DisplayProductPricesView();
                        break;
                    case "NodeFieldHistoryReport":
                        DisplayFieldHistoryReportView();
                        break;
                    case "NodeFieldScoutingReport":
                        DisplayFieldScoutingReportView();
                        break;
                    case "NodeSwatMaps3D":
                        DisplaySwatMap3DReportView();
                        break;
                    case "NodeVariableRateSummaryWPFReport":
                        DisplayVariableRateSummaryWPFView(App.NavigationState.Farm);
                        break;
                    case "NodeFields":
                        // The only awaited case, because the fields view model's SetFarm is
                        // awaited before the window opens.
                        await DisplayFarmFieldsView2();
                        break;
                    case "NodeFieldWork":
                        DisplayFieldWorkView();
                        break;
                    case "NodeGeneralFarmReport":
                        DisplayGeneralFarmReportView();
                        break;
                    case "NodeHarvest":
                        DisplayHarvestView();
                        break;
                    case "NodeScoutField":
                        DisplayScoutFieldNewView();
                        break;
                    case "NodeSeed":
                        DisplaySeedView();
                        break;
                    case "NodeFarmSeedRateCalculator":
                        DisplaySeedRateCalculatorView();
                        break;
                    case "NodeSoilTests":
                        DisplaySoilTestsView();
                        break;
                    // The soil test report node opens the same menu view as the Soil Tests action;
                    // the tissue pair below does the same.
                    case "NodeSoilTestReport":
                        DisplaySoilTestsView();
                        break;
                    case "NodeSpray":
                        DisplaySprayFieldsView();
                        break;
                    case "NodeSprayReport":
                        DisplaySprayReportView();
                        break;
                    case "NodeTissueTests":
                        DisplayTissueTestsView();
                        break;
                    case "NodeTissueTestReport":
                        DisplayTissueTestsView();
                        break;
                    case "NodeVRSettings":
                        DisplayVariableRateSettingsView();
                        break;
                    case "NodeVariableRateMapReport":
                        DisplayVariableMapRateReportWPFView();
                        break;
                    case "NodeVRExportReport":
                        DisplayVariableRateExportReportView();
                        break;
                    case "NodePlantStandReport":
                        DisplayPlantStandReportView();
                        break;
                    case "NodePlantStandExport":
                        DisplayPlantStandExportView();
                        break;
                    case "NodeVRZoneReport":
                        DisplayVRZoneReportWPFView();
                        break;
                    case "NodeCreatePrescriptions":
                        DisplayCreateVRPrescriptionsView();
                        break;
                    case "NodeSoilSamplingLogistics":
                        DisplaySoilSamplingLogisticsView();
                        break;
                    case "NodeSwatMapsLogistics":
                        DisplaySwatMapsLogisticsView();
                        break;
                    case "NodeRxandReportsLogistics":
                        DisplayRxandReportsLogisticsView();
                        break;
                    case "NodeResponsibilities":
                        DisplayResponsibilitiesView();
                        break;
                    case "NodeMappingLogistics":
                        DisplayMappingLogisticsView();
                        break;
                    case "NodeFarmMapPoints":
                        DisplayMapPointsView();
                        break;
                    case "NodeTasks":
                        DisplayLogisticsTasksView();
                        break;
                    case "NodeInventory":
                        DisplayInventoryView();
                        break;
                    case "NodeProfitExpenseInfo":
                        DisplayProfitExpenseInfo();
                        break;
                    case "NodeFarmSettingsMenu":
                        DisplayFarmSettingsMenu();
                        break;
                    case "NodeFarmYPP":
                        DisplayFarmYPP();
                        break;
                    case "NodeYieldAnalyticsReport":
                        DisplayYieldAnalyticsReport();
                        break;
                    case "Node4RStewardShipReport":
                        // Task.Run moves the async check onto a thread-pool thread so its awaits
                        // do not need the UI thread, which .Result blocks until the server call
                        // finishes.
                        _swatCertified = Task.Run(async () => await IsSwatCertified()).Result;


                        // Without a SWAT certification for the farm's owning company, a message
                        // box is shown and the report does not open.
                        if (!_swatCertified)
                        {
                            MessageBox.Show("4R Stewardship Report requires SWAT Certification");
                        }
                        else
                        {
                            Display4RStewardShipReport();
                        }

                        break;
                }
            }
        }
        private void Display4RStewardShipReport()
        {
            // Like most tabbed-window openers below: return silently when no current user is set,
            // resolve the view model from that user's service provider, load it with the current
            // farm, then hand it to App.DisplayWPFTabbedWindow with a title and a size.
            var User = App.NavigationState.ClientDeviceUser.CurrentUser;

            if (User == null) return;

            var ViewModel = User.ServiceProvider.GetRequiredService<DalbeZo.Views.StewardshipReport.StewardshipReport_ViewModel>();
            ViewModel.Load(App.NavigationState.Farm);

            App.DisplayWPFTabbedWindow(true, "4R Stewardship Report", ResizeMode.CanResizeWithGrip, ViewModel, 1000, 800, null);

        }

        /// <summary>
        /// Returns false when no user, server connection or owning company is available; otherwise
        /// asks the server for the company's certifications.
        /// </summary>
        private async Task<bool> IsSwatCertified()
        {
            var User = App.Data.SelectedClientDeviceUser.CurrentUser;

            var Client = User?.ServiceProvider.GetRequiredService<MELLAREXServerConnection>();

            if (User == null || Client == null) return false;

            var Company = App.NavigationState.Farm?.OwnedByCompany;
            if (Company == null) return false;


            var CompanyCertifications = await CropRecordsPCL.ServerConnection.GetCompanyCertificationsRequest.GetCompanyCertifications(Client, Company.CompanyID);

            // True only when at least one certification has type exactly "SWAT" and category
            // exactly "Certified" (case-sensitive string equality); an empty list gives false.
            return CompanyCertifications.CompanyCertifications.Any(certification => certification.CertificationType == "SWAT" && certification.CertificationCategory == "Certified");
        }

        private void DisplayFarmYPP()
        {
            var User = App.NavigationState.ClientDeviceUser.CurrentUser;

            // Rechecks YPP editing here, so the editor cannot open for a user without it even if
            // the node is still in the tree.
            if (User == null) return;
            //YPPGEO-74 Set permissions on YPP tabs if user is admin.
            if (!CropRecordsClientDB.ClientDeviceUserSettings_Manager.HasYPPEditingEnabled(App.NavigationState
                    .ClientDeviceUser)) return;

            var ViewModel = User.ServiceProvider.GetRequiredService<DalbeZo.Views.YieldPotentialProgram.FarmYPPOverview.FarmYPPOverview_ViewModel>();
            ViewModel.ShowTabCloseButton = false;
            // Blocks the UI thread until the async Load completes, so the window opens with the
            // farm data already loaded.
            ViewModel.Load(App.NavigationState.Farm).GetAwaiter().GetResult();

            App.DisplayWPFTabbedWindow(true, "s", ResizeMode.CanResizeWithGrip, ViewModel, 1000, 800, null);

        }

        private void DisplayYieldAnalyticsReport()
        {
            var User = App.NavigationState.ClientDeviceUser.CurrentUser;

            if (User == null) return;

            var ViewModel =
                User.ServiceProvider
                    .GetRequiredService<DalbeZo.Views.YieldPotentialProgram.FarmYPPReport
                        .YieldPotentialProgramFarmReportEditor_ViewModel>();
            // The report reuses the YPP report editor view model in read-only mode.
            ViewModel.ViewOnly = true;
            ViewModel.ShowTabCloseButton = false;
            ViewModel.Load(App.NavigationState.Farm);

            App.DisplayWPFTabbedWindow(true, "Yield Analytics Report", ResizeMode.CanResizeWithGrip, ViewModel, 1000,
                800, null);
        }

        private void DisplayProfitExpenseInfo()
        {
            var User = App.NavigationState.ClientDeviceUser.CurrentUser;

            if (User == null) return;

            var ViewModel =
                User.ServiceProvider.GetRequiredService<DalbeZo.Views.YieldPotentialProgram
                    .YPPIncomeExpenseRates.YPPIncomeExpenseRates_ViewModel>();
            ViewModel.ShowTabCloseButton = false;
            ViewModel.Load(App.NavigationState.Farm);


            App.DisplayWPFTabbedWindow(true, "YA Income and Expense", ResizeMode.CanResizeWithGrip, ViewModel, 1200, 800,
                null);
        }

        private void DisplayAdjacentCropsReportView()
        {
            var User = App.NavigationState.ClientDeviceUser.CurrentUser;

            if (User == null) return;

            var ViewModel = User.ServiceProvider.GetRequiredService<DalbeZo.Views.Reports.AdjacentCropReport.AdjacentCropReportView_ViewModel>();
            ViewModel.ShowTabCloseButton = false;
            // Waits for the async load to finish before the window is shown, as in DisplayFarmYPP.
            ViewModel.Load(App.NavigationState.Farm).GetAwaiter().GetResult();


            App.DisplayWPFTabbedWindow(true, "Adjacent Crops Report", ResizeMode.CanResizeWithGrip, ViewModel,
                1000, 800, null);
        }

        private void DisplayBlendsView()
        {
            var User = App.NavigationState.ClientDeviceUser.CurrentUser;

            if (User == null) return;

            var ViewModel = User.ServiceProvider.GetRequiredService<DalbeZo.Views.FarmView.FarmBlends.FarmBlends_ViewModel>();
            ViewModel.ShowTabCloseButton = false;
            ViewModel.SetFarm(App, App.NavigationState.Farm);


            App.DisplayWPFTabbedWindow(true, "Edit Blends", ResizeMode.CanResizeWithGrip, ViewModel, 1200, 800, null);
        }

        private void DisplayBayMapsView()
        {
            // VR-gated views check the cached vrEnabled flag and show the app's VR warning instead
            // of opening when it is false.
            if (vrEnabled)
            {
                var User = App.NavigationState.ClientDeviceUser.CurrentUser;

                if (User == null) return;

                var ViewModel = User.ServiceProvider.GetRequiredService<DalbeZo.Views.Reports.BayMapReports.BayMapReportMainView_ViewModel>();
                ViewModel.ShowTabCloseButton = false;
                ViewModel.SetApp(App.NavigationState.Farm);

                App.DisplayWPFTabbedWindow(true, "Bay Map Report", ResizeMode.CanResizeWithGrip, ViewModel,
                    1000, 800, null);
            }
            else
            {
                App.DisplayVRNotEnabledWarning();
            }
        }

        private void DisplayFarmEquipmentView()
        {
            var User = App.NavigationState.ClientDeviceUser.CurrentUser;

            if (User == null) return;

            var ViewModel = User.ServiceProvider.GetRequiredService<DalbeZo.Views.FarmView.FarmEquipmentWPF.FarmEquipmentWPF_View_ViewModel>();
            ViewModel.ShowTabCloseButton = false;
            ViewModel.Load(App.NavigationState.Farm);

            App.DisplayWPFTabbedWindow(true, "Farm Equipment", ResizeMode.CanResizeWithGrip, ViewModel,
                1000, 800, null);
        }

        private void DisplayCropReportView()
        {
            var User = App.NavigationState.ClientDeviceUser.CurrentUser;

            if (User == null) return;

            var ViewModel = User.ServiceProvider.GetRequiredService<DalbeZo.Views.Reports.CropReportWPF.CropReport_ViewModel>();
            ViewModel.ShowTabCloseButton = false;
            ViewModel.SetApp(App.NavigationState.Farm, null);

            App.DisplayWPFTabbedWindow(true, "Crop Report", ResizeMode.CanResizeWithGrip, ViewModel, 1000, 800, null);
        }

        private void DisplayFarmCropsView()
        {
            // Screen-switch pattern shared with the fertilizer, field work, general report,
            // harvest, scouting, seed and spray openers: save navigation state, clear the field
            // and planting selection to Guid.Empty, then switch the main screen so it opens with
            // neither set.
            App.SaveNavigationState();
            App.NavigationState.FieldID = Guid.Empty;
            App.NavigationState.CropPlantingID = Guid.Empty;
            App.Display_FarmCrops_View();
        }

        private async Task DisplayFarmFieldsView2()
        {
            // No null check on the current user here, unlike most openers.
            var User = App.NavigationState.ClientDeviceUser.CurrentUser;

            var VM = User.ServiceProvider.GetRequiredService<DalbeZo.Views.FarmView.Fields.FarmFields_View_WPF_ViewModel>();
            // Awaited so the farm's fields are set before the window opens; the double-click
            // handler awaits this whole method.
            await VM.SetFarm(App, App.NavigationState.Farm);
            VM.ShowTabCloseButton = false;

            App.DisplayWPFTabbedWindow(true, "Fields", ResizeMode.CanResizeWithGrip, VM, 1000, 800, null);
        }


        private void DisplayFarmMapReportView()
        {
            // Saves state and clears the field and planting selection before opening farm maps;
            // DisplayFarmMapsView2 opens the same view without doing either.
            App.SaveNavigationState();
            App.NavigationState.FieldID = Guid.Empty;
            App.NavigationState.CropPlantingID = Guid.Empty;
            App.Display_FarmMaps_View2(App.NavigationState.ClientDeviceUser, App.NavigationState.Farm);
        }

        private void DisplayFarmMapsView2()
        {
            App.Display_FarmMaps_View2(App.NavigationState.ClientDeviceUser, App.NavigationState.Farm);
        }

        private void DisplayFarmNotes2View()
        {
            var User = App.NavigationState.ClientDeviceUser.CurrentUser;

            var VM = User.ServiceProvider.GetRequiredService<DalbeZo.Views.Notes.FarmNotesViewer_View_ViewModel>();
            VM.SetFarm(App, App.NavigationState.ClientDeviceUser, App.NavigationState.Farm);
            VM.ShowTabCloseButton = false;

            App.DisplayWPFTabbedWindow(false, "Farm Notes", ResizeMode.CanResizeWithGrip, VM, 1000, 800, null);
            // Notes are set only after the window call returns, so the view model is already in
            // its window when the notes load.
            VM.SetNotes();
        }

        private void DisplayFarmSettingsView()
        {
            var User = App.NavigationState.ClientDeviceUser.CurrentUser;

            var VM = User.ServiceProvider.GetRequiredService<DalbeZo.Views.FarmView.FarmSettings.FarmSettings_View_ViewModel>();
            VM.SetFarm(App, App.NavigationState.ClientDeviceUser, App.NavigationState.Farm);
            VM.ShowTabCloseButton = false;

            App.DisplayWPFTabbedWindow(true, "Farm Settings", ResizeMode.CanResizeWithGrip, VM, 1000, 800, null);
        }

        /// <summary>
        /// Saves the image list data.
        /// </summary>
        /// <remarks>Used only when i am adding new images to the Image list that I will be 
        /// hardcoding in the app later
        /// </remarks>
        private void SaveImageListData()
        {
            //this folderpath is where I put the files
            var folderPath = @"C:\CropRecordsTemp\DEV-2063";

            // A missing folder means nothing is written; the method does not create it.
            if (!Directory.Exists(folderPath)) return;
            foreach (var key in imageList1.Images.Keys)
            {
                // Images are written under their image list key names, e.g. key "map1.ico" becomes
                // a file named map1.ico in the folder; a null image is skipped.
                var image = imageList1.Images[key];

                if (image == null)
                {
                    /// /nothing
                }
                else
                {
                    var fileName = Path.Combine(folderPath, key);

                    image.Save(fileName);
                }
            }
        }

        private void DisplayFarmSharingView()
        {
            var User = App.NavigationState.ClientDeviceUser.CurrentUser;

            if (User == null) return;

            var VM = User.ServiceProvider.GetRequiredService<DalbeZo.Views.FarmView.FarmSharing.FarmSharing_ViewModel>();
            VM.SetApp(App, App.NavigationState.Farm);
            VM.ShowTabCloseButton = false;

            App.DisplayWPFTabbedWindow(true, "Farm Sharing", ResizeMode.CanResizeWithGrip, VM, 1000, 800, null);
        }

        private void DisplayFarmUsersView()
        {
            var User = App.NavigationState.ClientDeviceUser.CurrentUser;

            if (User == null) return;

            var VM = User.ServiceProvider.GetRequiredService<DalbeZo.Views.FarmView.FarmUsers.FarmUsers_View_ViewModel>();

            // Only the farm is passed; this view model receives no App reference.
            VM.SetFarm(App.NavigationState.Farm);
            VM.ShowTabCloseButton = false;

            App.DisplayWPFTabbedWindow(true, "Farm Users", ResizeMode.CanResizeWithGrip, VM, 1000, 800, null);

        }

        private void DisplayFertilityPlanView()
        {
            var User = App.NavigationState.ClientDeviceUser.CurrentUser;

            if (User == null) return;

            var ViewModel = User.ServiceProvider.GetRequiredService<DalbeZo.Views.FertilityPlanWPF.FertilityPlanList.FertilityPlanList_ViewModel>();
            ViewModel.SetApp(App, App.NavigationState.Farm);
            ViewModel.ShowTabCloseButton = false;

            App.DisplayWPFTabbedWindow(true, "Fertility Plans", ResizeMode.CanResizeWithGrip, ViewModel, 1000, 800, null);
        }

        private void DisplayFertilizerView()
        {
            App.SaveNavigationState();
            App.NavigationState.FieldID = Guid.Empty;
            App.NavigationState.CropPlantingID = Guid.Empty;
            App.Display_FertilizeFields_View();
        }

        private void DisplaySwatMapsView()
        {
            if (vrEnabled)
            {
                var User = App.NavigationState.ClientDeviceUser.CurrentUser;

                if (User == null) return;

                var tabNavigator = User.ServiceProvider.GetRequiredService<DalbeZo.Views.MainWPF.TabbedView.SwatMapReportView_Tab_Navigator>();
                // SWAT maps open through a tab navigator in a separate window rather than through
                // DisplayWPFTabbedWindow.
                tabNavigator.DisplaySwatMapReportViewInNewWindow(App.NavigationState.Farm);
            }
            else
            {
                App.DisplayVRNotEnabledWarning();
            }
        }

        private void DisplayProductPricesView()
        {
            var User = App.NavigationState.ClientDeviceUser.CurrentUser;

            if (User == null) return;

            var ViewModel = User.ServiceProvider.GetRequiredService<DalbeZo.Views.Pricing.FarmFertilizerPrices.FarmFertilizerPrices_ViewModel>();
            ViewModel.ShowTabCloseButton = false;
            ViewModel.SetFarm(App, App.NavigationState.Farm);


            App.DisplayWPFTabbedWindow(true, "Edit Fertilizer Prices", ResizeMode.CanResizeWithGrip, ViewModel,
              1000, 800, null);
        }

        private void DisplayFieldHistoryReportView()
        {
            var user = App.NavigationState.ClientDeviceUser.CurrentUser;

            var ViewModel = user.ServiceProvider.GetRequiredService<DalbeZo.Views.Reports.FieldHistoryReportWPF.FieldHistoryReport_ViewModel>();
            ViewModel.SetApp(App.NavigationState.Farm, App.NavigationState.Field);
            ViewModel.ShowTabCloseButton = false;

            App.DisplayWPFTabbedWindow(false, "Field History Report", ResizeMode.CanResizeWithGrip, ViewModel, 1000,
                600, null);
        }

        private void DisplayFieldScoutingReportView()
        {
            // Checks the client device user and its current user's service provider for null, then
            // builds a tab navigator from them directly instead of resolving it from the
            // container.
            var user = App.NavigationState.ClientDeviceUser;

            if (user == null) return;

            var builder = user.CurrentUser?.ServiceProvider;
            if (builder == null) return;

            // The navigator receives the service provider and App, then opens the scouting report
            // dialog for the current farm.
            var tabNavigator = new DalbeZo.Views.MainWPF.TabbedView.FieldScoutingReportView_TabNavigator(builder, App);

            tabNavigator.Display_FieldScoutingReport_Dialog(App.NavigationState.Farm);
        }

        private void DisplaySwatMap3DReportView()
        {
            // No null check: a missing current user makes this chain throw.
            var ViewModel = App.NavigationState.ClientDeviceUser.CurrentUser.ServiceProvider.GetRequiredService<DalbeZo.Views.Reports.SwatMap3DReportEditor.SwatMap3DReportMainView.SwatMap3DReportMainView_ViewModel>();
            ViewModel.SetApp(App, App.NavigationState.Farm);
            ViewModel.ShowTabCloseButton = false;

            App.DisplayWPFTabbedWindow(false, "3D SWAT Maps Report", ResizeMode.CanResizeWithGrip, ViewModel, 1000,
                600, null);
        }

        private void DisplayVariableMapRateReportWPFView()
        {
            if (vrEnabled)
            {
                var ViewModel = App.NavigationState.ClientDeviceUser.CurrentUser.ServiceProvider.GetRequiredService<DalbeZo.Views.Reports.VariableRateMapReportWPF.VariableRateMapReport_ViewModel>();

                // App is assigned before the window opens; SetApp with the farm runs only after
                // the window call below.
                ViewModel.App = App;

                App.DisplayWPFTabbedWindow(false, "Variable Rate Map Report", ResizeMode.CanResizeWithGrip, ViewModel,
                    1200, 600, null, null, null, false, null, true);


                ViewModel.SetApp(App, App.NavigationState.Farm);
            }
            else
            {
                App.DisplayVRNotEnabledWarning();
            }
        }

        private void DisplayVariableRateSummaryWPFView(CropRecordsClientDB.Farm_Desktop farm)
        {

            // The farm comes from the switch case as a parameter, not from NavigationState inside
            // this method.
            var ViewModel = App.NavigationState.ClientDeviceUser.CurrentUser.ServiceProvider.GetRequiredService<DalbeZo.Views.Reports.VariableRateSummaryReportWPF.VariableRateSummaryReport_ViewModel>();

            ViewModel.SetApp(farm, null);

            App.DisplayWPFTabbedWindow(true, "Variable Rate Summary Report", ResizeMode.CanResizeWithGrip, ViewModel,
                1200, 600, null, null, null, false, null, true);

        }

        private void DisplayFieldWorkView()
        {
            App.SaveNavigationState();
            App.NavigationState.FieldID = Guid.Empty;
            App.NavigationState.CropPlantingID = Guid.Empty;
            App.Display_FieldWork_View();
        }

        private void DisplayGeneralFarmReportView()
        {
            App.SaveNavigationState();
            App.NavigationState.FieldID = Guid.Empty;
            App.NavigationState.CropPlantingID = Guid.Empty;
            App.Display_GeneralFarmReport_View();
        }

        private void DisplayHarvestView()
        {
            App.SaveNavigationState();
            App.NavigationState.FieldID = Guid.Empty;
            App.NavigationState.CropPlantingID = Guid.Empty;
            App.Display_Harvest_View();
        }

        /// <summary>
        /// When the Scout Field item is double-clicked, display the view
        /// from which the user can choose a field.
        /// </summary>
        private void DisplayScoutFieldNewView()
        {
            App.SaveNavigationState();
            App.NavigationState.FieldID = Guid.Empty;
            App.NavigationState.CropPlantingID = Guid.Empty;
            // Opens the crop planting screen on its weed observations subscreen with no field set,
            // so the user picks a field there.
            App.Display_CropPlanting_View(CropPlanting_View_SubScreenType.WeedObservationsView.ToString());
        }


        private void DisplaySeedView()
        {
            App.SaveNavigationState();
            App.NavigationState.FieldID = Guid.Empty;
            App.NavigationState.CropPlantingID = Guid.Empty;
            App.Display_SeedFields_View();
        }
        private void DisplayVariableRateSettingsView()
        {
            if (vrEnabled)
            {
                var User = App.NavigationState.ClientDeviceUser.CurrentUser;

                if (User == null) return;

                var VM = User.ServiceProvider.GetRequiredService<DalbeZo.Views.FarmView.VariableRateSetting.FarmVariableRateSettingsView_ViewModel>();
                VM.SetApp(App, App.NavigationState.Farm);
                VM.ShowTabCloseButton = false;

                App.DisplayWPFTabbedWindow(true, "Farm VR Settings", ResizeMode.CanResizeWithGrip, VM, 1000, 800,
                    null);
            }
            else
            {
                App.DisplayVRNotEnabledWarning();
            }
        }

        private void DisplayFarmSettingsMenu()
        {
            var builder = App.NavigationState.ClientDeviceUser.CurrentUser.ServiceProvider;
            var farm = App.NavigationState.Farm;

            var tabNavigator = new DalbeZo.Views.MainWPF.TabbedView.FarmSettingsMenuView_TabNavigator(builder, App);

            tabNavigator.DisplayFarmSettingsMenuDialog(farm);
        }

        private void DisplaySeedRateCalculatorView()
        {
            var User = App.NavigationState.ClientDeviceUser.CurrentUser;

            var ViewModel = User.ServiceProvider.GetRequiredService<DalbeZo.Views.FarmView.SeedRateCalculatorView.SeedRateCalculator_ViewModel>();
            // Seed rates are scoped by both the current farm and the navigation state's crop year.
            ViewModel.SetApp(App.NavigationState.Farm, App.NavigationState.CropYear);
            ViewModel.ShowTabCloseButton = false;


            App.DisplayWPFTabbedWindow(true, "Seed Rates", ResizeMode.CanResizeWithGrip, ViewModel, 1000, 800,
                null);
        }

        private void DisplaySoilTestsView()
        {
            var ViewModel = App.NavigationState.ClientDeviceUser.CurrentUser.ServiceProvider.GetRequiredService<DalbeZo.Views.SoilTests.SoilTestMenu.SoilTestMenu_ViewModel>();
            var ClientDeviceUser = App.Data.SelectedClientDeviceUser;
            ViewModel.ShowTabCloseButton = false;

            // Null when no farm is selected, so the menu then receives a null company.
            var OwnedByCompany = App.NavigationState.Farm?.OwnedByCompany;

            ViewModel.SetField(App, ClientDeviceUser, OwnedByCompany, App.NavigationState.Farm,
                App.NavigationState.Field);

            App.DisplayWPFTabbedWindow(true, "Soil Tests Menu", ResizeMode.CanResizeWithGrip, ViewModel, 1000, 800,
                null);
        }

        private void DisplaySoilSamplingLogisticsView()
        {
            var ClientDeviceUser = App.NavigationState.ClientDeviceUser;
            var OwnedByFarm = App.NavigationState.Farm;

            // The logistics views share one argument shape: the device user, the user's own
            // company, the company owning the farm, and the farm. A null farm or contact throws
            // here.
            App.Display_SoilSamplingLogistics_View(ClientDeviceUser, ClientDeviceUser.Contact.Company,
                OwnedByFarm.OwnedByCompany, OwnedByFarm);
        }

        private void DisplayRxandReportsLogisticsView()
        {
            var ClientDeviceUser = App.NavigationState.ClientDeviceUser;
            var OwnedByFarm = App.NavigationState.Farm;

            App.Display_RxandReportsLogistics_View(ClientDeviceUser, ClientDeviceUser.Contact.Company,
                OwnedByFarm.OwnedByCompany, OwnedByFarm);
        }

        private void DisplaySwatMapsLogisticsView()
        {
            var ClientDeviceUser = App.NavigationState.ClientDeviceUser;
            var OwnedByFarm = App.NavigationState.Farm;

            App.Display_SwatMapsLogistics_View(ClientDeviceUser, ClientDeviceUser.Contact.Company,
                OwnedByFarm.OwnedByCompany, OwnedByFarm);
        }

        private void DisplayResponsibilitiesView()
        {
            var ClientDeviceUser = App.NavigationState.ClientDeviceUser;
            var OwnedByFarm = App.NavigationState.Farm;

            App.Display_Responsibilities_View(ClientDeviceUser, ClientDeviceUser.Contact.Company,
                OwnedByFarm.OwnedByCompany, OwnedByFarm);
        }

        private void DisplayMappingLogisticsView()
        {

            var ClientDeviceUser = App.NavigationState.ClientDeviceUser;
            var OwnedByFarm = App.NavigationState.Farm;

            App.Display_MappingLogistics_View(ClientDeviceUser, ClientDeviceUser.Contact.Company,
                OwnedByFarm.OwnedByCompany, OwnedByFarm);
        }

        private void DisplayMapPointsView()
        {

            var builder = App.NavigationState.ClientDeviceUser.CurrentUser.ServiceProvider;

            var tabNavigator =
                new DalbeZo.Views.MainWPF.TabbedView.FarmPointsView_TabNavigator(builder, App);

            var Farm = App.NavigationState.Farm;
            tabNavigator.DisplayFarmPointsDialog(Farm);
        }

        private void DisplayInventoryView()
        {

            var builder = App.NavigationState.ClientDeviceUser.CurrentUser.ServiceProvider;

            var tabnav = new DalbeZo.Views.MainWPF.TabbedView.FarmInventoryView_TabNavigator(builder, App);

            var Farm = App.NavigationState.Farm;
            tabnav.Display_Inventory_View_Dialog(Farm);
        }

        private void DisplayLogisticsTasksView()
        {
            var ClientDeviceUser = App.NavigationState.ClientDeviceUser;
            var OwnedByFarm = App.NavigationState.Farm;

            // Tasks take only the user and the user's company; the farm read above is not passed.
            App.Display_LogisticsTasks_View(ClientDeviceUser, ClientDeviceUser.Contact.Company);
        }

        private void DisplaySprayFieldsView()
        {
            App.SaveNavigationState();
            App.NavigationState.FieldID = Guid.Empty;
            App.NavigationState.CropPlantingID = Guid.Empty;
            App.Display_SprayFields_View();
        }

        private void DisplaySprayReportView()
        {
            var User = App.NavigationState.ClientDeviceUser.CurrentUser;

            var ViewModel = User.ServiceProvider.GetRequiredService<DalbeZo.Views.Reports.SprayReportWPF.SprayReport_ViewModel>();
            ViewModel.ShowTabCloseButton = false;

            ViewModel.SetApp(App.NavigationState.Farm, null);

            App.DisplayWPFTabbedWindow(true, "Spray Report", ResizeMode.CanResizeWithGrip, ViewModel, 1000, 800,
                null);
        }

        private void DisplayTissueTestsView()
        {
            var ViewModel = App.NavigationState.ClientDeviceUser.CurrentUser.ServiceProvider.GetRequiredService<DalbeZo.Views.TissueTests.TissueTestMenu.TissueTestMenu_ViewModel>();
            // The user object comes from App.Data, while the view model is resolved through
            // NavigationState's user.
            var ClientDeviceUser = App.Data.SelectedClientDeviceUser;
            ViewModel.ShowTabCloseButton = false;

            ViewModel.SetField(App, ClientDeviceUser, App.NavigationState.Farm, App.NavigationState.Field);

            App.DisplayWPFTabbedWindow(true, "Tissue Tests Menu", ResizeMode.CanResizeWithGrip, ViewModel, 1000,
                800, null);
        }

        private void DisplayVariableRateExportReportView()
        {
            if (vrEnabled)
            {
                // Resolved through App.Data's selected user rather than NavigationState's, unlike
                // most openers.
                var ViewModel = App.Data.SelectedClientDeviceUser.CurrentUser.ServiceProvider.GetRequiredService<DalbeZo.Views.Reports.VariableRateExportReport.VariableRateExportReportView_ViewModel>();
                ViewModel.ShowTabCloseButton = false;


                ViewModel.Load(App.NavigationState.Farm);

                App.DisplayWPFTabbedWindow(true, "VR Export Report", ResizeMode.CanResizeWithGrip, ViewModel,
                    1000, 800, null);
            }
            else
            {
                App.DisplayVRNotEnabledWarning();
            }
        }

        private void DisplayCreateVRPrescriptionsView()
        {
            // Reads the live navigation flag instead of the vrEnabled copy, so a change since the
            // last refresh is seen here.
            if (App.NavigationState.VREnabled)
            {
                // The window is sized 50 pixels under the main form on each axis, e.g. a 1400x900
                // form gives a 1350x850 window.
                var width = App.MainForm.Width - 50;
                var height = App.MainForm.Height - 50;

                var ViewModel = App.NavigationState.ClientDeviceUser.CurrentUser.ServiceProvider.GetRequiredService<DalbeZo.Views.VariableRate.VariableRateOverview.VariableRateOverview_View_ViewModel>();
                ViewModel.SetApp(App, App.NavigationState.Farm);
                ViewModel.ShowTabCloseButton = false;

                App.DisplayWPFTabbedWindow(true, "Variable Rate", ResizeMode.CanResizeWithGrip, ViewModel, width,
                    height, null);
            }
            else
            {
                App.DisplayVRNotEnabledWarning();
            }
        }

        private void DisplayCrops()
        {
            // Each Display* wrapper in this group shows the fields-and-work-orders editor for one
            // subscreen type.
            ShowFieldsAndWorkOrdersEditor(Farm_View_SubScreenType.Crops);
        }

        private void DisplaySeed()
        {
            ShowFieldsAndWorkOrdersEditor(Farm_View_SubScreenType.Seed);
        }

        private void DisplaySpraying()
        {
            ShowFieldsAndWorkOrdersEditor(Farm_View_SubScreenType.Spraying);
        }

        private void DisplayFertilizing()
        {
            ShowFieldsAndWorkOrdersEditor(Farm_View_SubScreenType.Fertilizing);
        }

        private void DisplayFieldWork()
        {
            ShowFieldsAndWorkOrdersEditor(Farm_View_SubScreenType.FieldWork);
        }

        private void DisplayVariableRate()
        {
            ShowFieldsAndWorkOrdersEditor(Farm_View_SubScreenType.VariableRate);
        }

        private void DisplayHarvest()
        {
            ShowFieldsAndWorkOrdersEditor(Farm_View_SubScreenType.Harvest);
        }

        private void DisplayScouting()
        {
            ShowFieldsAndWorkOrdersEditor(Farm_View_SubScreenType.Scouting);
        }
        private void DisplayPlantStandReportView()
        {
            if (vrEnabled)
            {
                // Opens with both the current farm and the current field, under the window title
                // SWAT Assessment Report.
                var ViewModel = App.NavigationState.ClientDeviceUser.CurrentUser.ServiceProvider.GetRequiredService<DalbeZo.Views.Reports.PlantStandsWPFMainView.PlantStandsWPFMainViewModel>();

                   ViewModel.SetApp(App.NavigationState.Farm, App.NavigationState.Field);
                   App.DisplayWPFTabbedWindow(true, "SWAT Assessment Report", ResizeMode.CanResizeWithGrip, ViewModel, 1200, 800);


            }
            else
            {
                App.DisplayVRNotEnabledWarning();
            }
        }

        private void DisplayPlantStandExportView() {
            if (vrEnabled)
            {
                var ViewModel = App.NavigationState.ClientDeviceUser.CurrentUser.ServiceProvider.GetRequiredService<DalbeZo.Views.PlantStands.PlantStandExporter_ViewModel>();

                // The exporter receives only App, with no farm or field.
                ViewModel.SetApp(App);

                App.DisplayWPFTabbedWindow(true, "Plant Stand Export", ResizeMode.CanResizeWithGrip, ViewModel, 800 , 800);


            }
            else
            {
                App.DisplayVRNotEnabledWarning();
            }
        }

            private void DisplayVRZoneReportWPFView()
        {
            if (vrEnabled)
            {
                var ViewModel = App.NavigationState.ClientDeviceUser.CurrentUser.ServiceProvider.GetRequiredService<DalbeZo.Views.Reports.VRZoneReportsWPF.VRZoneReportsWPF_ViewModel>();

                // Takes only the current farm.
                ViewModel.SetApp(App.NavigationState.Farm);

                App.DisplayWPFTabbedWindow(true, "VR Zone Reports", ResizeMode.CanResizeWithGrip, ViewModel, 800 , 800);
            }
            else
            {
                App.DisplayVRNotEnabledWarning();
            }
        }

        #endregion functions

        #region User Control Displaying


        private void ShowFieldsAndWorkOrdersEditor(Farm_View_SubScreenType SubScreenType)
        {
            // Remembered in the base class so a farm change (NavigationState_FarmIDChanged)
            // reopens the same subscreen.
            SubScreenName = SubScreenType.ToString();
            // A new editor is built on every call; ShowInRightPanel disposes the previous one.
            var Farm_FieldsAndWorkOrders_View1 = new Farm_FieldsAndWorkOrders_View();
            Farm_FieldsAndWorkOrders_View1.SubScreenType = SubScreenType;

            ShowInRightPanel(Farm_FieldsAndWorkOrders_View1);
        }

        private void ClearRightPanel()
        {
            // Nothing is docked, so there is nothing to remove or dispose.
            if (_SelectedScreen == null) return;

            // Removed from the panel before it is disposed, and the field is cleared so
            // UpButtonPressed no longer forwards to a disposed control.
            splitContainerLeftRight.Panel2.Controls.Remove(_SelectedScreen);
            _SelectedScreen.Dispose();
            _SelectedScreen = null;
        }

        private void ShowInRightPanel(Farm_UserControl control1)
        {
            // The old control is disposed even when the replacement is null, which leaves the
            // right panel empty.
            ClearRightPanel();

            if (control1 == null)
            {
                _SelectedScreen = null;
                return;
            }

            //if we need parent notification
            control1.SetAPP(App, this);

            // SetAPP runs before the control is added, so it has App and its parent view before it
            // appears; it then fills the right panel.
            splitContainerLeftRight.Panel2.Controls.Add(control1);
            _SelectedScreen = control1;
            control1.Dock = DockStyle.Fill;
        }

        #endregion User Control Displaying

        /// <summary>
        /// Saves each splitter position only when it differs from the value restored in AppSet. For
        /// example, if 175 was loaded and the user dragged the splitter to 240, 240 is saved; if it
        /// stayed at 175, nothing is written.
        /// </summary>
        public override void CleanUp()
        {
            if (splitContainerLeftRight.SplitterDistance != _startSplitterDistance)
            {
                Properties.Settings.Default.FarmViewSplitterDistance = splitContainerLeftRight.SplitterDistance;
                Properties.Settings.Default.Save();
            }

            if (splitContainer1.SplitterDistance != _startSplitContainer1SplitterDistance)
            {
                Properties.Settings.Default.FarmViewSplitContainer1SplitterDistance =
                    splitContainer1.SplitterDistance;
                Properties.Settings.Default.Save();
            }
        }

        #region Component Designer generated code

        /// <summary>
        /// Designer layout: a horizontal split with the farm name label on top, and a left/right
        /// split below holding the tree. The tree has five roots (Farm Information, Actions,
        /// Logistics, Reports, Settings). Each node's Name drives the double-click switch, its Text
        /// drives the pruning in RefreshData, and its image indexes point into imageList1.
        /// </summary>
        private void InitializeComponent()
        {
            components = new System.ComponentModel.Container();
            var resources = new System.ComponentModel.ComponentResourceManager(typeof(Farm_View));
            var nodeFields = new TreeNode("Fields", 23, 23);
            var nodeCrops = new TreeNode("Crops", 7, 7);
            var nodeProductPrices = new TreeNode("Fertilizer Prices", 10, 10);
            var nodeBlends = new TreeNode("Blends", 11, 11);
            var nodeFertilityPlan = new TreeNode("Fertility Plan", 14, 14);
            var nodeFarmNotes = new TreeNode("Farm Notes", 13, 13);
            var nodeFarmMaps = new TreeNode("Farm Maps", 15, 15);
            var nodeFarmEquipment = new TreeNode("Farm Equipment", 18, 18);
            var nodeFarmSeedRateCalculator = new TreeNode("Seed Rate Calculator", 25, 25);
            var nodeFarmMapPoints = new TreeNode("Map Points", 30, 30);
            var nodeInventory = new TreeNode("Inventory", 31, 31);
            var nodeProfitExpenseInfo = new TreeNode("YA Income and Expense", 10, 10);
            var nodeFarm = new TreeNode("Farm Information", 22, 22, new TreeNode[]
            {
                nodeFields, nodeCrops, nodeProductPrices, nodeBlends, nodeFertilityPlan, nodeFarmNotes,
                nodeFarmMaps, nodeFarmEquipment, nodeFarmSeedRateCalculator, nodeFarmMapPoints, nodeInventory,
                nodeProfitExpenseInfo
            });
            var nodeScoutField = new TreeNode("Scout Field", 6, 6);
            var nodeSoilTests = new TreeNode("Soil Tests", 0, 0);
            var nodeTissueTests = new TreeNode("Tissue Tests", 20, 20);
            var nodeSeed = new TreeNode("Seed", 17, 17);
            var nodeFertilizer = new TreeNode("Fertilizer", 19, 19);
            var nodeFieldWork = new TreeNode("Field Work", 18, 18);
            var nodeSpray = new TreeNode("Spray", 8, 8);
            var nodeHarvest = new TreeNode("Harvest", 16, 16);
            var nodeCreatePrescriptions = new TreeNode("Create VR Prescriptions", 0, 0);
            var nodeActions = new TreeNode("Actions", 22, 22, new TreeNode[]
            {
                nodeScoutField, nodeSoilTests, nodeTissueTests, nodeSeed, nodeFertilizer, nodeFieldWork,
                nodeSpray, nodeHarvest, nodeCreatePrescriptions
            });
            var nodeSoilSamplingLogistics = new TreeNode("Soil Sampling Logistics", 0, 0);
            var nodeMappingLogistics = new TreeNode("Mapping Logistics", 0, 0);
            var nodeSwatMapsLogistics = new TreeNode("Swat Maps Logistics", 0, 0);
            var nodeResponsibilities = new TreeNode("Responsibilities", 28, 28);
            var nodeTasks = new TreeNode("Tasks", 29, 29);
            var nodeLogistics = new TreeNode("Logistics", 27, 27, new TreeNode[]
            {
                nodeSoilSamplingLogistics, nodeMappingLogistics, nodeSwatMapsLogistics, nodeResponsibilities,
                nodeTasks
            });
            var nodeAdjacentCropReport = new TreeNode("Adjacent Crop Report", 9, 9);
            var nodeBayMaps = new TreeNode("Bay Maps", 9, 9);
            var nodeCropReport = new TreeNode("Crop Report", 9, 9);
            var nodeFarmMapReport = new TreeNode("Farm Map Report", 9, 9);
            var nodeFieldHistoryReport = new TreeNode("Field History Report", 9, 9);
            var nodeFieldScoutingReport = new TreeNode("Field Scouting Report", 9, 9);
            var nodeGeneralFarmReport = new TreeNode("General Farm Report", 9, 9);
            var nodeSoilTestReport = new TreeNode("Soil Test Report", 9, 9);
            var nodeSprayReport = new TreeNode("Spray Report", 9, 9);
            var nodeSwatMaps = new TreeNode("SWAT Maps", 9, 9);
            var nodeTissueTestReport = new TreeNode("Tissue Test Report", 9, 9);
            var nodeVariableRateMapReport = new TreeNode("Variable Rate Map Report", 9, 9);
            var nodeVariableRateSummaryWPFReport = new TreeNode("Variable Rate Summary Report", 9, 9);
            var nodePlantStandReport = new TreeNode("SWAT Assessment Report", 9, 9);
            var nodePlantStandExport = new TreeNode("Plant Stand Export", 32, 32);
            var nodeVRZoneReport = new TreeNode("Variable Rate Zone Report", 9, 9);
            var nodeVRExportReport = new TreeNode("Variable Rate Export Report", 9, 9);
            var nodeSwatMaps3D = new TreeNode("3D Map Report", 9, 9);
            var nodeFarmYPP = new TreeNode("Yield Analytics Editor", 9, 9);
            var nodeYieldAnalyticsReport = new TreeNode("Yield Analytics Report", 9, 9);
            var node4RStewardShipReport = new TreeNode("4R Stewardship Report", 9, 9);
            var nodeReports = new TreeNode("Reports", 9, 9, new TreeNode[]
            {
                nodeAdjacentCropReport, nodeBayMaps, nodeCropReport, nodeFarmMapReport, nodeFieldHistoryReport,
                nodeFieldScoutingReport, nodeGeneralFarmReport, nodeSoilTestReport, nodeSprayReport, nodeSwatMaps,
                nodeTissueTestReport, nodeVariableRateMapReport, nodeVariableRateSummaryWPFReport,
                nodePlantStandReport, nodePlantStandExport, nodeVRZoneReport, nodeVRExportReport, nodeSwatMaps3D,
                nodeFarmYPP, nodeYieldAnalyticsReport, node4RStewardShipReport
            });
            var nodeFarmSettings = new TreeNode("Farm Settings", 2, 2);
            var nodeFarmUsers = new TreeNode("Farm Users", 2, 2);
            var nodeFarmSharing = new TreeNode("Farm Sharing", 26, 26);
            var nodeVRSettings = new TreeNode("VR Settings", 2, 2);
            var nodeFarmSettingsMenu = new TreeNode("Farm/Grower Settings", 2, 2);
            var nodeSettings = new TreeNode("Settings", 2, 2, new TreeNode[]
            {
                nodeFarmSettings, nodeFarmUsers, nodeFarmSharing, nodeVRSettings, nodeFarmSettingsMenu
            });
            imageList1 = new ImageList(components);
            splitContainer1 = new SplitContainer();
            labelFarmName = new Label();
            splitContainerLeftRight = new SplitContainer();
            treeView1 = new TreeView();
            ((System.ComponentModel.ISupportInitialize)splitContainer1).BeginInit();
            splitContainer1.Panel1.SuspendLayout();
            splitContainer1.Panel2.SuspendLayout();
            splitContainer1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)splitContainerLeftRight).BeginInit();
            splitContainerLeftRight.Panel1.SuspendLayout();
            splitContainerLeftRight.SuspendLayout();
            SuspendLayout();
            // 
            // imageList1
            // 
            imageList1.ColorDepth = ColorDepth.Depth32Bit;
            imageList1.ImageStream = (ImageListStreamer)resources.GetObject("imageList1.ImageStream");
            imageList1.TransparentColor = System.Drawing.Color.Transparent;
            imageList1.Images.SetKeyName(0, "TestTube1.ico");
            imageList1.Images.SetKeyName(1, "User1.ico");
            imageList1.Images.SetKeyName(2, "applications-system-3.ico");
            imageList1.Images.SetKeyName(3, "CropRecordsLogoNew32x32_V2.ico");
            imageList1.Images.SetKeyName(4, "diamond_blue.ico");
            imageList1.Images.SetKeyName(5, "gps-3.ico");
            imageList1.Images.SetKeyName(6, "pda.ico");
            imageList1.Images.SetKeyName(7, "plant-leaf.ico");
            imageList1.Images.SetKeyName(8, "water_drop_1.ico");
            imageList1.Images.SetKeyName(9, "x-office-document.ico");
            imageList1.Images.SetKeyName(10, "Dollars1.ico");
            imageList1.Images.SetKeyName(11, "molicule-stilleite_zinc_selenide_unit.ico");
            imageList1.Images.SetKeyName(12, "address-book-new-2.ico");
            imageList1.Images.SetKeyName(13, "Clipboard.ico");
            imageList1.Images.SetKeyName(14, "ProjectSpreadsheet.ico");
            imageList1.Images.SetKeyName(15, "map1.ico");
            imageList1.Images.SetKeyName(16, "HarvestIcon1.ico");
            imageList1.Images.SetKeyName(17, "SeedField1_32x32.ico");
            imageList1.Images.SetKeyName(18, "Tractor1.ico");
            imageList1.Images.SetKeyName(19, "fertilizer1.ico");
            imageList1.Images.SetKeyName(20, "TissueTest.ico");
            imageList1.Images.SetKeyName(21, "Cubes.ico");
            imageList1.Images.SetKeyName(22, "diamond_blue.ico");
            imageList1.Images.SetKeyName(23, "diamond_orange.ico");
            imageList1.Images.SetKeyName(24, "folder.ico");
            imageList1.Images.SetKeyName(25, "Calculator1_24x24.ico");
            imageList1.Images.SetKeyName(26, "diamond_blue_lock.ico");
            imageList1.Images.SetKeyName(27, "decision_support_system.png");
            imageList1.Images.SetKeyName(28, "activate_profile_24.png");
            imageList1.Images.SetKeyName(29, "summary24x24.png");
            imageList1.Images.SetKeyName(30, "map_go.png");
            imageList1.Images.SetKeyName(31, "Bin1.ico");
            imageList1.Images.SetKeyName(32, "save_csv_1.png");
            // 
            // splitContainer1
            // 
            splitContainer1.Dock = DockStyle.Fill;
            splitContainer1.FixedPanel = FixedPanel.Panel1;
            splitContainer1.Location = new System.Drawing.Point(0, 0);
            splitContainer1.Margin = new Padding(4, 3, 4, 3);
            splitContainer1.Name = "splitContainer1";
            splitContainer1.Orientation = Orientation.Horizontal;
            splitContainer1.Panel1.BackColor = System.Drawing.Color.FromArgb(43, 60, 89);
            splitContainer1.Panel1.Controls.Add(labelFarmName);
            splitContainer1.Panel2.Controls.Add(splitContainerLeftRight);
            splitContainer1.Size = new System.Drawing.Size(1435, 813);
            splitContainer1.SplitterDistance = 27;
            splitContainer1.SplitterWidth = 5;
            splitContainer1.TabIndex = 1;
            // 
            // labelFarmName
            // 
            labelFarmName.AutoSize = true;
            labelFarmName.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, 0);
            labelFarmName.ForeColor = System.Drawing.Color.White;
            labelFarmName.Location = new System.Drawing.Point(4, 6);
            labelFarmName.Margin = new Padding(4, 0, 4, 0);
            labelFarmName.Name = "labelFarmName";
            labelFarmName.Size = new System.Drawing.Size(66, 13);
            labelFarmName.TabIndex = 1;
            labelFarmName.Text = "FarmName";
            // 
            // splitContainerLeftRight
            // 
            splitContainerLeftRight.Dock = DockStyle.Fill;
            splitContainerLeftRight.FixedPanel = FixedPanel.Panel1;
            splitContainerLeftRight.Location = new System.Drawing.Point(0, 0);
            splitContainerLeftRight.Margin = new Padding(4, 3, 4, 3);
            splitContainerLeftRight.Name = "splitContainerLeftRight";
            splitContainerLeftRight.Panel1.Controls.Add(treeView1);
            splitContainerLeftRight.Panel1MinSize = 400;
            splitContainerLeftRight.Size = new System.Drawing.Size(1435, 781);
            splitContainerLeftRight.SplitterDistance = 175;
            splitContainerLeftRight.SplitterWidth = 5;
            splitContainerLeftRight.TabIndex = 2;
            // 
            // treeView1
            // 
            treeView1.Dock = DockStyle.Fill;
            treeView1.ImageIndex = 9;
            treeView1.ImageList = imageList1;
            treeView1.Location = new System.Drawing.Point(0, 0);
            treeView1.Margin = new Padding(4, 3, 4, 3);
            treeView1.Name = "treeView1";
            nodeFields.ImageIndex = 23;
            nodeFields.Name = "NodeFields";
            nodeFields.SelectedImageIndex = 23;
            nodeFields.Text = "Fields";
            nodeCrops.ImageIndex = 7;
            nodeCrops.Name = "NodeCrops";
            nodeCrops.SelectedImageIndex = 7;
            nodeCrops.Text = "Crops";
            nodeProductPrices.ImageIndex = 10;
            nodeProductPrices.Name = "NodeProductPrices";
            nodeProductPrices.SelectedImageIndex = 10;
            nodeProductPrices.Text = "Fertilizer Prices";
            nodeBlends.ImageIndex = 11;
            nodeBlends.Name = "NodeBlends";
            nodeBlends.SelectedImageIndex = 11;
            nodeBlends.Text = "Blends";
            nodeFertilityPlan.ImageIndex = 14;
            nodeFertilityPlan.Name = "NodeFertilityPlan";
            nodeFertilityPlan.SelectedImageIndex = 14;
            nodeFertilityPlan.Text = "Fertility Plan";
            nodeFarmNotes.ImageIndex = 13;
            nodeFarmNotes.Name = "NodeFarmNotes";
            nodeFarmNotes.SelectedImageIndex = 13;
            nodeFarmNotes.Text = "Farm Notes";
            nodeFarmMaps.ImageIndex = 15;
            nodeFarmMaps.Name = "NodeFarmMaps";
            nodeFarmMaps.SelectedImageIndex = 15;
            nodeFarmMaps.Text = "Farm Maps";
            nodeFarmEquipment.ImageIndex = 18;
            nodeFarmEquipment.Name = "NodeFarmEquipment";
            nodeFarmEquipment.SelectedImageIndex = 18;
            nodeFarmEquipment.Text = "Farm Equipment";
            nodeFarmSeedRateCalculator.ImageIndex = 25;
            nodeFarmSeedRateCalculator.Name = "NodeFarmSeedRateCalculator";
            nodeFarmSeedRateCalculator.SelectedImageIndex = 25;
            nodeFarmSeedRateCalculator.Text = "Seed Rate Calculator";
            nodeFarmMapPoints.ImageIndex = 30;
            nodeFarmMapPoints.Name = "NodeFarmMapPoints";
            nodeFarmMapPoints.SelectedImageIndex = 30;
            nodeFarmMapPoints.Text = "Map Points";
            nodeInventory.ImageIndex = 31;
            nodeInventory.Name = "NodeInventory";
            nodeInventory.SelectedImageIndex = 31;
            nodeInventory.Text = "Inventory";
            nodeProfitExpenseInfo.ImageIndex = 10;
            nodeProfitExpenseInfo.Name = "NodeProfitExpenseInfo";
            nodeProfitExpenseInfo.SelectedImageIndex = 10;
            nodeProfitExpenseInfo.Text = "YA Income and Expense";
            nodeFarm.ImageIndex = 22;
            nodeFarm.Name = "NodeFarm";
            nodeFarm.SelectedImageIndex = 22;
            nodeFarm.Text = "Farm Information";
            nodeScoutField.ImageIndex = 6;
            nodeScoutField.Name = "NodeScoutField";
            nodeScoutField.SelectedImageIndex = 6;
            nodeScoutField.Text = "Scout Field";
            nodeSoilTests.ImageIndex = 0;
            nodeSoilTests.Name = "NodeSoilTests";
            nodeSoilTests.SelectedImageIndex = 0;
            nodeSoilTests.Text = "Soil Tests";
            nodeTissueTests.ImageIndex = 20;
            nodeTissueTests.Name = "NodeTissueTests";
            nodeTissueTests.SelectedImageIndex = 20;
            nodeTissueTests.Text = "Tissue Tests";
            nodeSeed.ImageIndex = 17;
            nodeSeed.Name = "NodeSeed";
            nodeSeed.SelectedImageIndex = 17;
            nodeSeed.Text = "Seed";
            nodeFertilizer.ImageIndex = 19;
            nodeFertilizer.Name = "NodeFertilizer";
            nodeFertilizer.SelectedImageIndex = 19;
            nodeFertilizer.Text = "Fertilizer";
            nodeFieldWork.ImageIndex = 18;
            nodeFieldWork.Name = "NodeFieldWork";
            nodeFieldWork.SelectedImageIndex = 18;
            nodeFieldWork.Text = "Field Work";
            nodeSpray.ImageIndex = 8;
            nodeSpray.Name = "NodeSpray";
            nodeSpray.SelectedImageIndex = 8;
            nodeSpray.Text = "Spray";
            nodeHarvest.ImageIndex = 16;
            nodeHarvest.Name = "NodeHarvest";
            nodeHarvest.SelectedImageIndex = 16;
            nodeHarvest.Text = "Harvest";
            nodeCreatePrescriptions.ImageIndex = 0;
            nodeCreatePrescriptions.Name = "NodeCreatePrescriptions";
            nodeCreatePrescriptions.SelectedImageIndex = 0;
            nodeCreatePrescriptions.Text = "Create VR Prescriptions";
            nodeActions.ImageIndex = 22;
            nodeActions.Name = "NodeActions";
            nodeActions.SelectedImageIndex = 22;
            nodeActions.Text = "Actions";
            nodeSoilSamplingLogistics.ImageIndex = 0;
            nodeSoilSamplingLogistics.Name = "NodeSoilSamplingLogistics";
            nodeSoilSamplingLogistics.SelectedImageIndex = 0;
            nodeSoilSamplingLogistics.Text = "Soil Sampling Logistics";
            nodeMappingLogistics.ImageIndex = 0;
            nodeMappingLogistics.Name = "NodeMappingLogistics";
            nodeMappingLogistics.SelectedImageIndex = 0;
            nodeMappingLogistics.Text = "Mapping Logistics";
            nodeSwatMapsLogistics.ImageIndex = 0;
            nodeSwatMapsLogistics.Name = "NodeSwatMapsLogistics";
            nodeSwatMapsLogistics.SelectedImageIndex = 0;
            nodeSwatMapsLogistics.Text = "Swat Maps Logistics";
            nodeResponsibilities.ImageIndex = 28;
            nodeResponsibilities.Name = "NodeResponsibilities";
            nodeResponsibilities.SelectedImageIndex = 28;
            nodeResponsibilities.Text = "Responsibilities";
            nodeTasks.ImageIndex = 29;
            nodeTasks.Name = "NodeTasks";
            nodeTasks.SelectedImageIndex = 29;
            nodeTasks.Text = "Tasks";
            nodeLogistics.ImageIndex = 27;
            nodeLogistics.Name = "NodeLogistics";
            nodeLogistics.SelectedImageIndex = 27;
            nodeLogistics.Text = "Logistics";
            nodeAdjacentCropReport.ImageIndex = 9;
            nodeAdjacentCropReport.Name = "NodeAdjacentCropReport";
            nodeAdjacentCropReport.SelectedImageIndex = 9;
            nodeAdjacentCropReport.Text = "Adjacent Crop Report";
            nodeBayMaps.ImageIndex = 9;
            nodeBayMaps.Name = "NodeBayMaps";
            nodeBayMaps.SelectedImageIndex = 9;
            nodeBayMaps.Text = "Bay Maps";
            nodeCropReport.ImageIndex = 9;
            nodeCropReport.Name = "NodeCropReport";
            nodeCropReport.SelectedImageIndex = 9;
            nodeCropReport.Text = "Crop Report";
            nodeFarmMapReport.ImageIndex = 9;
            nodeFarmMapReport.Name = "NodeFarmMapReport";
            nodeFarmMapReport.SelectedImageIndex = 9;
            nodeFarmMapReport.Text = "Farm Map Report";
            nodeFieldHistoryReport.ImageIndex = 9;
            nodeFieldHistoryReport.Name = "NodeFieldHistoryReport";
            nodeFieldHistoryReport.SelectedImageIndex = 9;
            nodeFieldHistoryReport.Text = "Field History Report";
            nodeFieldScoutingReport.ImageIndex = 9;
            nodeFieldScoutingReport.Name = "NodeFieldScoutingReport";
            nodeFieldScoutingReport.SelectedImageIndex = 9;
            nodeFieldScoutingReport.Text = "Field Scouting Report";
            nodeGeneralFarmReport.ImageIndex = 9;
            nodeGeneralFarmReport.Name = "NodeGeneralFarmReport";
            nodeGeneralFarmReport.SelectedImageIndex = 9;
            nodeGeneralFarmReport.Text = "General Farm Report";
            nodeSoilTestReport.ImageIndex = 9;
            nodeSoilTestReport.Name = "NodeSoilTestReport";
            nodeSoilTestReport.SelectedImageIndex = 9;
            nodeSoilTestReport.Text = "Soil Test Report";
            nodeSprayReport.ImageIndex = 9;
            nodeSprayReport.Name = "NodeSprayReport";
            nodeSprayReport.SelectedImageIndex = 9;
            nodeSprayReport.Text = "Spray Report";
            nodeSwatMaps.ImageIndex = 9;
            nodeSwatMaps.Name = "NodeSwatMaps";
            nodeSwatMaps.SelectedImageIndex = 9;
            nodeSwatMaps.Text = "SWAT Maps";
            nodeTissueTestReport.ImageIndex = 9;
            nodeTissueTestReport.Name = "NodeTissueTestReport";
            nodeTissueTestReport.SelectedImageIndex = 9;
            nodeTissueTestReport.Text = "Tissue Test Report";
            nodeVariableRateMapReport.ImageIndex = 9;
            nodeVariableRateMapReport.Name = "NodeVariableRateMapReport";
            nodeVariableRateMapReport.SelectedImageIndex = 9;
            nodeVariableRateMapReport.Text = "Variable Rate Map Report";
            nodeVariableRateSummaryWPFReport.ImageIndex = 9;
            nodeVariableRateSummaryWPFReport.Name = "NodeVariableRateSummaryWPFReport";
            nodeVariableRateSummaryWPFReport.SelectedImageIndex = 9;
            nodeVariableRateSummaryWPFReport.Text = "Variable Rate Summary Report";
            nodePlantStandReport.ImageIndex = 9;
            nodePlantStandReport.Name = "NodePlantStandReport";
            nodePlantStandReport.SelectedImageIndex = 9;
            nodePlantStandReport.Text = "SWAT Assessment Report";
            nodePlantStandExport.ImageIndex = 32;
            nodePlantStandExport.Name = "NodePlantStandExport";
            nodePlantStandExport.SelectedImageIndex = 32;
            nodePlantStandExport.Text = "Plant Stand Export";
            nodeVRZoneReport.ImageIndex = 9;
            nodeVRZoneReport.Name = "NodeVRZoneReport";
            nodeVRZoneReport.SelectedImageIndex = 9;
            nodeVRZoneReport.Text = "Variable Rate Zone Report";
            nodeVRExportReport.ImageIndex = 9;
            nodeVRExportReport.Name = "NodeVRExportReport";
            nodeVRExportReport.SelectedImageIndex = 9;
            nodeVRExportReport.Text = "Variable Rate Export Report";
            nodeSwatMaps3D.ImageIndex = 9;
            nodeSwatMaps3D.Name = "NodeSwatMaps3D";
            nodeSwatMaps3D.SelectedImageIndex = 9;
            nodeSwatMaps3D.Text = "3D Map Report";
            nodeFarmYPP.ImageIndex = 9;
            nodeFarmYPP.Name = "NodeFarmYPP";
            nodeFarmYPP.SelectedImageIndex = 9;
            nodeFarmYPP.Text = "Yield Analytics Editor";
            nodeYieldAnalyticsReport.ImageIndex = 9;
            nodeYieldAnalyticsReport.Name = "NodeYieldAnalyticsReport";
            nodeYieldAnalyticsReport.SelectedImageIndex = 9;
            nodeYieldAnalyticsReport.Text = "Yield Analytics Report";
            node4RStewardShipReport.ImageIndex = 9;
            node4RStewardShipReport.Name = "Node4RStewardShipReport";
            node4RStewardShipReport.SelectedImageIndex = 9;
            node4RStewardShipReport.Text = "4R Stewardship Report";
            nodeReports.ImageIndex = 9;
            nodeReports.Name = "NodeReports";
            nodeReports.SelectedImageIndex = 9;
            nodeReports.Text = "Reports";
            nodeFarmSettings.ImageIndex = 2;
            nodeFarmSettings.Name = "NodeFarmSettings";
            nodeFarmSettings.SelectedImageIndex = 2;
            nodeFarmSettings.Text = "Farm Settings";
            nodeFarmUsers.ImageIndex = 2;
            nodeFarmUsers.Name = "NodeFarmUsers";
            nodeFarmUsers.SelectedImageIndex = 2;
            nodeFarmUsers.Text = "Farm Users";
            nodeFarmSharing.ImageIndex = 26;
            nodeFarmSharing.Name = "NodeFarmSharing";
            nodeFarmSharing.SelectedImageIndex = 26;
            nodeFarmSharing.Text = "Farm Sharing";
            nodeVRSettings.ImageIndex = 2;
            nodeVRSettings.Name = "NodeVRSettings";
            nodeVRSettings.SelectedImageIndex = 2;
            nodeVRSettings.Text = "VR Settings";
            nodeFarmSettingsMenu.ImageIndex = 2;
            nodeFarmSettingsMenu.Name = "NodeFarmSettingsMenu";
            nodeFarmSettingsMenu.SelectedImageIndex = 2;
            nodeFarmSettingsMenu.Text = "Farm/Grower Settings";
            nodeSettings.ImageIndex = 2;
            nodeSettings.Name = "NodeSettings";
            nodeSettings.SelectedImageIndex = 2;
            nodeSettings.Text = "Settings";
            treeView1.Nodes.AddRange(new TreeNode[] { nodeFarm, nodeActions, nodeLogistics, nodeReports, nodeSettings });
            treeView1.SelectedImageIndex = 0;
            treeView1.Size = new System.Drawing.Size(175, 781);
            treeView1.TabIndex = 1;
            treeView1.DoubleClick += treeView1_DoubleClick;
            // 
            // Farm_View
            // 
            AutoScaleDimensions = new System.Drawing.SizeF(7F, 15F);
            AutoScaleMode = AutoScaleMode.Font;
            Controls.Add(splitContainer1);
            Margin = new Padding(5, 5, 5, 5);
            Name = "Farm_View";
            Size = new System.Drawing.Size(1435, 813);
            splitContainer1.Panel1.ResumeLayout(false);
            splitContainer1.Panel1.PerformLayout();
            splitContainer1.Panel2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)splitContainer1).EndInit();
            splitContainer1.ResumeLayout(false);
            splitContainerLeftRight.Panel1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)splitContainerLeftRight).EndInit();
            splitContainerLeftRight.ResumeLayout(false);
            ResumeLayout(false);
        }

        #endregion
    }
}

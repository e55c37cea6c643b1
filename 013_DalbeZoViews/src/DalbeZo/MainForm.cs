/*
 * Hosts the main window: a screen-viewer panel and a toolbar whose navigation buttons and menu
 * items forward to the shared CropRecordsApp, mostly by opening WPF windows. A constructor picks
 * the CropRecordsApp, and the one that receives it also sizes the window from saved settings. Load
 * then gives App the panel, shows the user picker, adds the farm-and-field picker to the toolbar,
 * checks the license and subscribes to user changes. Each user change recomputes which Tools items
 * are visible. Most menu handlers resolve a view model from the current user's ServiceProvider,
 * call SetApp and pass it to App.DisplayWPFTabbedWindow. Closing saves the window size, which
 * GetStartupSize reads on the next launch, and then ends the process.
 */
using DalbeZo.Views;
using DalbeZo.Views.About;
using DalbeZo.Views.AutoUpdate;
using DalbeZo.Views.Logging;
using DalbeZo.Views.Main;
using DalbeZo.Views.Main.DiagnosticSystemInformation;
using DalbeZo.Views.Main.DisplayLicenseScreen;
using DalbeZo.Views.Main.MainSettings;
using DalbeZo.Views.MainWPF;
using DalbeZo.Views.MainWPF.TabbedView;
using DalbeZo.Views.MapsTesting;
using DalbeZo.Views.MultiKMZExport;
using DalbeZo.Views.Tools;
using DalbeZo.Views.WPFControlsTest;
using CropRecordsClientDB;
using CropRecordsPCL.Models;
using Microsoft.Extensions.DependencyInjection;
using NLog;
using JalmeDor.Core.Blazor;
using System;
using System.Diagnostics;
using System.Drawing;
using System.Management;
using System.Windows;
using System.Windows.Forms;
using System.Windows.Interop;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using DalbeZo.Views.FarmAndFieldPicker;
using System.Media;
using DalbeZo.Views.SWATMaps.SWATMapsWorkFlow;
using CropRecordsWPF.Views.Main.MemoryLeakTesting;
using DalbeZo.Properties;
using MessageBox = System.Windows.Forms.MessageBox;
using Point = System.Drawing.Point;
using Size = System.Drawing.Size;

namespace DalbeZo
{
    public partial class MainForm : Form
    {
        /// <summary>
        /// Created with the form but configured and placed on the toolbar only in MainForm_Load.
        /// </summary>
        private FarmAndFieldPicker _FarmAndFieldPicker = new FarmAndFieldPicker();
        /// <summary>
        /// Shared application object; every handler below reaches navigation state, the current
        /// user and window display through it.
        /// </summary>
        private CropRecordsApp App;
        /// <summary>
        /// Wraps the WinForms picker control so it can sit on the ToolStrip beside the designer
        /// items.
        /// </summary>
        private ToolStripControlHost _FarmAndFieldPickerControlHost;

        /// <summary>
        /// Builds its own CropRecordsApp and keeps the designer size; unlike the other constructor
        /// it applies no saved size or centering.
        /// </summary>
        public MainForm()
        {
            InitializeComponent();
            App = new CropRecordsApp();
        }

        /// <summary>
        /// Uses the caller's app, then sizes and centers the window from GetStartupSize.
        /// </summary>
        public MainForm(CropRecordsApp app)
        {
            InitializeComponent();
            App = app;
            (int Height, int Width) = GetStartupSize();
            // The tuple is returned as (Height, Width) while Size takes width first, so the names
            // are what keep the two from being swapped.
            Size = new Size(Width, Height);
            StartPosition = FormStartPosition.CenterScreen;
        }

        /// <summary>
        /// Starts at 80% of the primary screen height with a 16:9 width; a 1920x1080 screen gives
        /// 864 high and 1536 wide, with minimums of 540 and 960.
        /// </summary>
        private static (int Height, int Width) GetStartupSize()
        {
            Screen primaryScreen = Screen.PrimaryScreen;
            var bounds = primaryScreen.Bounds;

            int defaultHeight = (int)(bounds.Height * 0.8);
            int defaultHeightMin = (int)(bounds.Height * 0.5);

            int defaultWidth = defaultHeight * 16 / 9;
            int defaultWidthMin = defaultHeightMin * 16 / 9;

            int startHeight = defaultHeight;
            int startWidth = defaultWidth;

            // Only a positive saved height enables the saved pair; a saved width of 0 with a
            // positive height is then raised to the minimum width below.
            if (Settings.Default.StartupHeight > 0)
            {
                startHeight = Settings.Default.StartupHeight;
                startWidth = Settings.Default.StartupWidth;
            }

            // Minimums are applied before the screen caps, so the cap wins; on a 1080x1920
            // portrait screen the minimum width of 1706 is cut back to 1080.
            startHeight = Math.Max(startHeight, defaultHeightMin);
            startWidth = Math.Max(startWidth, defaultWidthMin);

            startHeight = Math.Min(startHeight, bounds.Height);
            startWidth = Math.Min(startWidth, bounds.Width);

            return (startHeight, startWidth);
        }

        /// <summary>
        /// The order matters: App needs the panel and this form before the first view is shown, and
        /// the user-change subscription is attached last.
        /// </summary>
        private void MainForm_Load(object sender, EventArgs e)
        {
            // Replaces the designer title.
            Text = "JalmeDor x64";

            // Gives App the panel that fills the content area, which the existing comment calls
            // the main control panel.
            App.SetScreenViewer(panelScreenViewer);

            // Later handlers, such as the System item, read this form's size back through
            // App.MainForm.
            App.MainForm = this;

            //when the app first loads, show the login screen in the main control panel
            App.Display_PickUser_View();

            // The picker shares App and copies the container's background so it matches the
            // toolbar.
            _FarmAndFieldPicker.SelectionMode = FarmAndFieldPickerMode.FarmAndCropPlanting;
            _FarmAndFieldPicker.BackColor = toolStripContainer1.BackColor;
            _FarmAndFieldPicker.App = App;
            _FarmAndFieldPickerControlHost = new ToolStripControlHost(_FarmAndFieldPicker);
            // Added after the designer items, so the picker appears to the right of the Display
            // dropdown.
            toolStrip1.Items.Add(_FarmAndFieldPickerControlHost);


            // If the license was not accepted, Close raises FormClosing, which saves the size and
            // calls Environment.Exit.
            if (!CheckForEULA(App))
            {
                MessageBox.Show("Error: License Agreement Not Accepted", "Error", MessageBoxButtons.OK);
                Close();
            }

            // This is the only place the visibility handler is attached, so the Tools items change
            // only on later user changes.
            App.NavigationState.ClientDeviceUserChanged += NavigationState_ClientDeviceUserChanged;
        }
        /// <summary>
        /// All five flags start false, so with no user every one of the five controlled Tools items
        /// is hidden.
        /// </summary>
        private void NavigationState_ClientDeviceUserChanged()
        {
            bool visibleFarmersGroups = false;
            bool visibleWelsaRex = false;
            bool visibleWater = false;
            bool visibleGoProTestingToolButton = false;
            bool visibleWelsaRexBuilder = false;

            if (App.NavigationState.ClientDeviceUser != null)
            {
                ClientDeviceUser clientDeviceUser = App.NavigationState.ClientDeviceUser;

                // The pattern match skips the company checks when the contact or company is null;
                // the three per-user flags below are still applied.
                if (clientDeviceUser?.Contact?.Company is Company company)
                {
                    if (company.CompanyType == "Consultant Group")
                    {
                        visibleFarmersGroups = true;
                    }

                    if (clientDeviceUser.SwatMapGenerationEnabled)
                    {
                        visibleFarmersGroups = true;
                    }

                    // A case-sensitive string comparison of the company ID against a fixed value;
                    // only that company sees the GoPro item.
                    if (company.CompanyID.ToString() == "48e00a9a-1dd5-4059-bfd7-07b1dd54a03e")
                    {
                        visibleGoProTestingToolButton = true;
                    }
                }

                // These three come straight from the user's flags, whatever the company is.
                visibleWelsaRex = clientDeviceUser.SwatMapGenerationEnabled;
                visibleWater = clientDeviceUser.QualeVexEnabled;
                visibleWelsaRexBuilder = clientDeviceUser.SwatMapBuilderEnabled;
            }

            multiKMZToolStripMenuItem.Visible = visibleFarmersGroups;
            goProFilePropertiesToolStripMenuItem.Visible = visibleGoProTestingToolButton;
            welsaRexWPFToolStripMenuItem.Visible = visibleWelsaRex;
            qualeVexWPFToolStripMenuItem.Visible = visibleWater;
            welsaRexBuilderWPFToolStripMenuItem.Visible = visibleWelsaRexBuilder;
        }
        /// <summary>
        /// Returns true only when the settings record exists and the license was shown before or is
        /// accepted now; a missing record returns false, and the form then closes.
        /// </summary>
        private bool CheckForEULA(CropRecordsApp App)
        {
            var returnValue = false;
            LoginDatabaseSetting dbSettings = LoginDatabaseSetting_Manager.GetDatabaseSettings(App.NavigationState.logindbinfo); //get the saved database settings from the login database

            if (dbSettings.ExistsInDatabase)
            {
                if (dbSettings.ShowedEULA == true)
                {
                    returnValue = true;
                }
                else
                {
                    //display the license agreement
                    DisplayLicenseView_ViewModel viewModel = new DisplayLicenseView_ViewModel();
                    viewModel.SetApp(App, true);
                    // AcceptedLicense is read as soon as this call returns, so the result depends
                    // on the user having answered by then.
                    App.DisplayWPFWindow(null, true, "JalmeDor License Agreement", ResizeMode.CanResizeWithGrip, new DisplayLicenseView(), viewModel, 600, 600);

                    if (viewModel.AcceptedLicense)
                    {
                        returnValue = true;
                    }
                }
            }

            return returnValue;
        }

        private void toolStripMenuItemAboutCropRecords_Click(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// With no current user this does nothing, and no message is shown.
        /// </summary>
        private void aboutCropRecordsClientToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (App.NavigationState.ClientDeviceUser?.CurrentUser is ICurrentUser currentUser)
            {
                AboutCropRecordsView_ViewModel viewModel = currentUser.ServiceProvider.GetRequiredService<AboutCropRecordsView_ViewModel>();
                viewModel.SetApp(App);
                viewModel.ShowTabCloseButton = false;
                App.DisplayWPFTabbedWindow(false, "Help", ResizeMode.CanResizeWithGrip, viewModel, 800, 600);
            }
        }

        private void toolStripDropDownButton2_Click(object sender, EventArgs e)
        {
        }

        private void toolStripButtonBack_Click(object sender, EventArgs e)
        {
            // Validate runs before navigating so the focused control's input is processed first;
            // its return value is not checked, so navigation always proceeds.
            Validate();
            App.BackButtonPressed();
        }

        private void toolStripButton1_Click(object sender, EventArgs e)
        {
            Validate();
            App.UpButtonPressed();
        }

        private void toolStripButtonForward_Click(object sender, EventArgs e)
        {
            Validate();
            App.ForwardButtonPressed();
        }

        private void toolStripContainer1_MouseEnter(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Moves focus to the top toolbar panel on hover, but only while the form itself holds
        /// focus and the panel does not.
        /// </summary>
        private void toolStripContainer1_TopToolStripPanel_MouseEnter(object sender, EventArgs e)
        {
            if (Focused && !toolStripContainer1.TopToolStripPanel.Focused)
                toolStripContainer1.TopToolStripPanel.Focus();
        }

        private void toolStrip1_MouseEnter(object sender, EventArgs e)
        {
            if (Focused && !toolStripContainer1.TopToolStripPanel.Focused)
                toolStripContainer1.TopToolStripPanel.Focus();
        }

        /// <summary>
        /// Each display preset sets a window height 40 pixels less than its menu label, so 1024x600
        /// becomes 1024x560.
        /// </summary>
        private void WSVGAToolStripMenuItem_Click(object sender, EventArgs e)
        {
            Size = new System.Drawing.Size(1024, 560);
        }

        private void HD1080ToolStripMenuItem_Click(object sender, EventArgs e)
        {
            Size = new System.Drawing.Size(1920, 1040);
        }

        /// <summary>
        /// Only this preset also moves the window to the screen's top-left corner.
        /// </summary>
        private void HD1440PToolStripMenuItem1_Click(object sender, EventArgs e)
        {
            Location = new Point(0, 0);
            Size = new System.Drawing.Size(2560, 1400);
        }

        private void XGAToolStripMenuItem_Click(object sender, EventArgs e)
        {
            Size = new System.Drawing.Size(1024, 728);
        }

        private void WXGAToolStripMenuItem1_Click(object sender, EventArgs e)
        {
            Size = new System.Drawing.Size(1280, 728);
        }

        /// <summary>
        /// Saves the outer Height and Width, borders included, for GetStartupSize; Environment.Exit
        /// then ends the whole process, including any open WPF windows.
        /// </summary>
        private void MainForm_FormClosing(object sender, System.Windows.Forms.FormClosingEventArgs e)
        {
            Settings.Default.StartupHeight = Height;
            Settings.Default.StartupWidth = Width;
            Settings.Default.Save();
            Environment.Exit(Environment.ExitCode);
        }

        private void supportToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Built directly rather than from a user's service provider, so Support opens even
            // when no user is selected.
            SupportView_ViewModel supportView_ViewModel = new SupportView_ViewModel();
            supportView_ViewModel.SetApp(App);
            supportView_ViewModel.ShowTabCloseButton = false;

            App.DisplayWPFTabbedWindow(false, "Support", ResizeMode.CanResizeWithGrip, supportView_ViewModel, 800, 600);
        }

        private void checkForUpdatesToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Shown modally with ShowDialog, and given App.Data.SelectedClientDeviceUser rather
            // than the navigation-state user.
            Views.AutoUpdate.AutoUpdates_View checkForUpdate_View2 = new Views.AutoUpdate.AutoUpdates_View();
            checkForUpdate_View2.SetApp(App, App.Data.SelectedClientDeviceUser);
            checkForUpdate_View2.ShowDialog();
        }

        /// <summary>
        /// Runs on every click of Tools, so the crop-year label and list are rebuilt from the
        /// user's current DefaultCropYear each time.
        /// </summary>
        private void toolStripDropDownButton1_Click(object sender, EventArgs e)
        {
            if (App.NavigationState.ClientDeviceUser != null)
            {
                toolStripMenuItemDefaultCropYear.Visible = true;
                var user = App.NavigationState.ClientDeviceUser;
                toolStripMenuItemDefaultCropYear.Text = $"Default CropYear {user.DefaultCropYear}";
                GetCropYears(user.DefaultCropYear);
            }
            else
            {
                toolStripMenuItemDefaultCropYear.Visible = false;
            }

        }

        /// <summary>
        /// Set only while GetCropYears repopulates the combo box and checked at the start of its
        /// SelectedIndexChanged handler.
        /// </summary>
        private bool inhibitSetDefaultCropYearsEvent; // when we repopulate the dropdown, it fires an event that sets the cropYear. this is wrong.

        /// <summary>
        /// For current year Y it adds Y+1 down to Y-9, eleven entries newest first; a default
        /// outside that range is appended last, out of order.
        /// </summary>
        private void GetCropYears(int defaultCropYear)
        {
            inhibitSetDefaultCropYearsEvent = true;
            bool HasDefaultCropYear = false;

            toolStripComboBoxDefaultCropYears.Items.Clear();
            int year = DateTime.Now.Year + 1;
            while (year > DateTime.Now.Year - 10)
            {
                toolStripComboBoxDefaultCropYears.Items.Add(year.ToString());
                if (year == defaultCropYear)
                {
                    HasDefaultCropYear = true;
                }
                year--;
            }

            if (!HasDefaultCropYear)
            {
                toolStripComboBoxDefaultCropYears.Items.Add(defaultCropYear.ToString());
            }

            // Setting Text on a DropDownList combo selects the matching item and raises
            // SelectedIndexChanged, which the flag makes return early.
            toolStripComboBoxDefaultCropYears.Text = defaultCropYear.ToString();
            inhibitSetDefaultCropYearsEvent = false;
        }

        private void testGoogleEarthToolStripMenuItem_Click(object sender, EventArgs e)
        {
        }

        private void settingsToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (App.NavigationState.ClientDeviceUser is ClientDeviceUser clientDeviceUser && clientDeviceUser.CurrentUser is ICurrentUser currentUser)
            {
                MainSettings_ViewModel viewModel = currentUser.ServiceProvider.GetRequiredService<MainSettings_ViewModel>();
                viewModel.SetApp(App);
                viewModel.ShowTabCloseButton = false;

                App.DisplayWPFTabbedWindow(false, "Settings", ResizeMode.CanResizeWithGrip, viewModel, 800, 600);
            }
        }

        private void memoryLeakTestingToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // The view model lives in a static manager, so reopening the window reuses the same
            // instance and its collected state.
            if (MemoryLeakTestingViewModel_Manager.ViewModel == null)
            {
                MemoryLeakTestingViewModel_Manager.ViewModel = new MemoryLeakTesting_ViewModel();
            }

            App.DisplayWPFWindow(null, false, "Memory Leak Testing", ResizeMode.CanResizeWithGrip, new MemoryLeakTestingView(), MemoryLeakTestingViewModel_Manager.ViewModel as MemoryLeakTesting_ViewModel, 1000, 500);
        }

        private void toolStripComboBoxDefaultCropYears_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Skips the change raised by GetCropYears, so only a pick the user makes is saved.
            if (inhibitSetDefaultCropYearsEvent)
                return;

            var user = App.NavigationState.ClientDeviceUser;
            if (user.ExistsInDatabase)
            {
                var defaultCropYear = user.DefaultCropYear;
                int.TryParse(toolStripComboBoxDefaultCropYears.Text, out defaultCropYear);
                // Saves only when the parsed year differs from the stored one, then refreshes the
                // label and closes the submenu.
                if (user.DefaultCropYear != defaultCropYear)
                {
                    user.DefaultCropYear = defaultCropYear;
                    user.Save();
                    toolStripMenuItemDefaultCropYear.Text = string.Format("Default CropYear {0}", user.DefaultCropYear);
                    toolStripMenuItemDefaultCropYear.DropDown.Close();
                }
            }
        }

        private void toolStripMenuItemDefaultCropYear_Click(object sender, EventArgs e)
        {
        }

        private void newMainFormToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // The WPF window is shown before SetupForm gives it App.
            MainFormWindowWPF mv = new MainFormWindowWPF();
            mv.Show();
            mv.SetupForm(App);
        }

        private void systemToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // The diagnostics window is 50 pixels smaller than the main form in each dimension.
            var width = App.MainForm.Width - 50;
            var height = App.MainForm.Height - 50;

            if (App.NavigationState.ClientDeviceUser?.CurrentUser is ICurrentUser currentUser)
            {
                DiagnosticSystemInformationView_ViewModel viewModel = currentUser.ServiceProvider.GetRequiredService<DiagnosticSystemInformationView_ViewModel>();
                viewModel.SetApp(App);
                App.DisplayWPFTabbedWindow(true, "System Diagnostics", ResizeMode.CanResizeWithGrip, viewModel, width, height);
            }
        }

        private void releaseNotesToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Opens the release-notes page through the shell, so the system's default handler for
            // the address opens it.
            string installerScriptUrl = "https://wiki.example/wiki/x/CoBPB";

            ProcessStartInfo psi = new ProcessStartInfo
            {
                FileName = installerScriptUrl,
                UseShellExecute = true // Use the system shell to start the process
            };
            System.Diagnostics.Process.Start(psi);
        }

        private void wPFControlsTestingToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Reaches the service provider through ClientDeviceUser.CurrentUser with no null
            // checks, so a user must be selected.
            WPFControlsTestMenuView_ViewModel ViewModel = App.NavigationState.ClientDeviceUser.CurrentUser.ServiceProvider.GetRequiredService<WPFControlsTestMenuView_ViewModel>();
            ViewModel.SetApp(App);
            App.DisplayWPFTabbedWindow(true, "WPF Test", ResizeMode.CanResizeWithGrip, ViewModel, 500, 500);
        }

        private void filteredFileCopyToolToolStripMenuItem_Click(object sender, EventArgs e)
        {
            var viewModel = new FilteredFileCopy_View_ViewModel();
            viewModel.SetApp(App);
            viewModel.ShowTabCloseButton = false;
            App.DisplayWPFTabbedWindow(true, "Filtered File Copy", ResizeMode.CanResizeWithGrip, viewModel, 600, 500);
        }

        private void mapsControl2TestToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Unlike most handlers here, this one warns the user when no user is selected.
            if (App.NavigationState.ClientDeviceUser is null)
            {
                MessageBox.Show("Please select a user");
                return;
            }

            var viewModel = App.NavigationState.ClientDeviceUser.CurrentUser.ServiceProvider.GetRequiredService<MapsControl2TestView_ViewModel>();
            viewModel.SetApp(App);
            viewModel.ShowTabCloseButton = false;
            App.DisplayWPFTabbedWindow(true, "Maps Test", ResizeMode.CanResizeWithGrip, viewModel, 800, 800);
        }

        private void multiKMZToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Has no null check; the item is only made visible when a user exists, through the
            // user-change handler.
            var viewModel = App.NavigationState.ClientDeviceUser.CurrentUser.ServiceProvider.GetRequiredService<MultiKMZExport_StandAlone_View_ViewModel>();

            viewModel.SetApp(App);
            viewModel.ShowTabCloseButton = false;
            App.DisplayWPFTabbedWindow(false, "Multi KMZ Export", ResizeMode.CanResizeWithGrip, viewModel, 1200, 800);
        }

        private void documentationToolStripMenuItem_Click(object sender, EventArgs e)
        {
            ProcessStartInfo psi = new ProcessStartInfo
            {
                FileName = "https://support.example",
                UseShellExecute = true // Use the system shell to start the process
            };
            System.Diagnostics.Process.Start(psi);
        }

        private void cropRecordsConferenceToolStripMenuItem_Click(object sender, EventArgs e)
        {
        }

        private void detectBindingErrorsToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Each click creates another listener and attaches HandleBindingError to it.
            BindingErrorListener bindingErrorListener = new BindingErrorListener();
            bindingErrorListener.ErrorCatched += new Action<string>(HandleBindingError);
        }

        private static void HandleBindingError(string errorMessage)
        {
            // Every binding error is shown in a message box except those mentioning a TabControl
            // ancestor.
            if (!errorMessage.Contains("AncestorType='System.Windows.Controls.TabControl'"))
            {
                MessageBox.Show(errorMessage);
            }
        }

        private void goProFilePropertiesToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Built directly, not from a service provider, and needs no selected user.
            var viewModel = new FileNameExtractor_View_ViewModel();
            viewModel.SetApp(App);
            viewModel.ShowTabCloseButton = false;
            App.DisplayWPFTabbedWindow(true, "GoPro File Properties", ResizeMode.CanResizeWithGrip, viewModel, 600, 500);
        }

        private void panelScreenViewer_Paint(object sender, PaintEventArgs e)
        {
        }

        private void WelsaRexWPFToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (App.NavigationState.ClientDeviceUser is ClientDeviceUser clientDeviceUser)
            {
                var mainView_ViewModel = clientDeviceUser.CurrentUser.ServiceProvider.GetRequiredService<SWATMapsWorkFlow_ViewModel>();
                mainView_ViewModel.ShowTabCloseButton = false;
                mainView_ViewModel.SetApp(App);
                // Converts the resource icon to a WPF ImageSource through a GDI bitmap handle for
                // the tabbed window's icon.
                ImageSource Icon1 = Imaging.CreateBitmapSourceFromHBitmap(Resources.welsarex_icon.ToBitmap().GetHbitmap(), IntPtr.Zero, Int32Rect.Empty, BitmapSizeOptions.FromEmptyOptions());

                // The last argument is a string key passed to DisplayWPFTabbedWindow with this
                // workflow.
                App.DisplayWPFTabbedWindow(false, "WelsaRex", ResizeMode.CanResizeWithGrip, mainView_ViewModel, 1500, 1024, Icon1, null, null, false, "WelsaRexWorkFlow");
            }
        }

        private void QualeVexWPFToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (App.NavigationState.ClientDeviceUser is ClientDeviceUser clientDeviceUser && clientDeviceUser.CurrentUser is ICurrentUser currentUser)
            {
                var mainView_ViewModel = currentUser.ServiceProvider.GetRequiredService<QualeVexWorkFlow_ViewModel>();
                mainView_ViewModel.ShowTabCloseButton = false;
                // Reuses the welsarex icon resource; this handler does not call SetApp on its view
                // model.
                ImageSource Icon1 = Imaging.CreateBitmapSourceFromHBitmap(Resources.welsarex_icon.ToBitmap().GetHbitmap(), IntPtr.Zero, Int32Rect.Empty, BitmapSizeOptions.FromEmptyOptions());

                App.DisplayWPFTabbedWindow(false, "QualeVex", ResizeMode.CanResizeWithGrip, mainView_ViewModel, 1500, 1024, Icon1, null, null, false, "QualeVexWorkFlow");
                // Initialize runs only after DisplayWPFTabbedWindow has returned.
                mainView_ViewModel.Initialize();
            }
        }

        private void QueryTestingToolStripMenuItem_Click(object sender, EventArgs e)
        {
        }

        private void testLoggingToolStripMenuItem_Click(object sender, EventArgs e)
        {
            Logger logger = LogManager.GetCurrentClassLogger();
            // The random GUID makes each test entry distinct in the log.
            logger.Error("Test Message " + Guid.NewGuid().ToString());

            var customLogMessage = "{value1:\"45\" }";
            var customLogMessage2 = "{value1:\"45";

            // These two messages contain brace text, one balanced and one unterminated, with no
            // arguments, to test how the logger handles them.
            logger.Error(customLogMessage);
            logger.Error(customLogMessage2);

        }

        private void liveLogsToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Needs both a user and a current user; otherwise nothing opens, and SetApp is not
            // called.
            if (App.NavigationState.ClientDeviceUser is ClientDeviceUser clientDeviceUser && clientDeviceUser.CurrentUser is ICurrentUser currentUser)
            {
                var viewModel = currentUser.ServiceProvider.GetRequiredService<Logging_ViewModel>();

                viewModel.ShowTabCloseButton = false;
                App.DisplayWPFTabbedWindow(false, "Live Error Logs", ResizeMode.CanResizeWithGrip, viewModel, 1000, 1000);
            }
        }

        private void diagnosticsWPFToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Only a missing user triggers the message; a user without a current user does
            // nothing.
            if (App.NavigationState.ClientDeviceUser != null)
            {
                if (App.NavigationState.ClientDeviceUser.CurrentUser is ICurrentUser currentUser)
                {
                    var viewModel = currentUser.ServiceProvider.GetRequiredService<Diagnostics_ViewModel>();

                    App.DisplayWPFTabbedWindow(false, "Diagnostics", ResizeMode.CanResizeWithGrip, viewModel, 1000, 1000);
                }
            }
            else
            {
                MessageBox.Show("Please select a user");
            }
        }

        private void errorLogsToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (App.NavigationState.ClientDeviceUser != null)
            {
                // Checks only ClientDeviceUser, then reaches through CurrentUser without a null
                // check.
                var viewModel = App.NavigationState.ClientDeviceUser.CurrentUser.ServiceProvider.GetRequiredService<ErrorLogs_View_ViewModel>();
                viewModel.SetApp(App);
                App.DisplayWPFTabbedWindow(true, "Error Logs", ResizeMode.CanResizeWithGrip, viewModel, 1000, 800);
            }
            else
            {
                MessageBox.Show("Please select a user");
            }
        }

        private void welsaRexBuilderWPFToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (App.NavigationState.ClientDeviceUser is ClientDeviceUser clientDeviceUser)
            {
                // Resolved from the current user's provider; unlike WelsaRex, it does not call
                // SetApp before display.
                var viewModel = clientDeviceUser.CurrentUser.ServiceProvider.GetRequiredService<Views.SWATMaps.SWATMapsBuilder.SWATMapsBuilder_ViewModel>();
                viewModel.ShowTabCloseButton = false;

                ImageSource Icon1 = Imaging.CreateBitmapSourceFromHBitmap(Resources.welsarex_icon.ToBitmap().GetHbitmap(), IntPtr.Zero, Int32Rect.Empty, BitmapSizeOptions.FromEmptyOptions());

                App.DisplayWPFTabbedWindow(false, "WelsaRex Builder", ResizeMode.CanResizeWithGrip, viewModel, 1500, 1024, Icon1, null, null, false, "WelsaRexBuilderWorkFlow");
            }
        }
    }
}

/*
 * Acts as the desktop client's hub. It hosts one WinForms screen control at a time, opens WPF
 * windows owned by a parent window or by the WinForms main form, and keeps back and forward
 * history. Display_* methods either build a CRUserControl through GetCRUserControl and call its
 * Display, or resolve a view model from the current user's service provider and pass it to
 * DisplayWPFTabbedWindow, which wraps it in a tab host and calls DisplayWPFWindow. DisplayScreen
 * swaps the active control, and the navigation methods move NavigationState snapshots between two
 * stacks. MainForm and the screen viewer must be set before the methods that use them run.
 */
using DalbeZo.Helper;
using DalbeZo.Views.FarmView.FarmMaps;
using DalbeZo.Views.FieldView.EditFieldScreen;
using DalbeZo.Views.FieldWorkOrderScreens;
using DalbeZo.Views.Login;
using DalbeZo.Views.Login.LoginEulaPage;
using DalbeZo.Views.Logistics;
using DalbeZo.Views.Mapping;
using DalbeZo.Views.MainWPF.TabbedView;
using DalbeZo.Views.RxandReportsLogistics;
using DalbeZo.Views.SoilSampling;
using DalbeZo.Views.SwatMapsLogistics;
using DalbeZo.Views.VariableRate.VariableRatePrescriptionWPF;
using CropRecordsClientDB;
using CropRecordsPCL.Models;
using Microsoft.Extensions.DependencyInjection;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Forms;
using System.Windows.Interop;
using System.Windows.Media;

namespace DalbeZo.Views;

public class CropRecordsApp
{
    /// <summary>
    /// Set by SetScreenViewer. DisplayScreen clears it before adding each new screen, so it holds
    /// only the screen added last.
    /// </summary>
    private Control _ScreenViewerContainer;
    private CropRecordsData _Data;

    #region Screen_Management

    /// <summary>
    /// The screen currently shown. It receives back, forward and up presses and supplies Name and
    /// SubScreenName for history snapshots. It stays null until the first DisplayScreen call.
    /// </summary>
    private CRUserControl _ActiveCRUserControl;
    /// <summary>
    /// Created once in the constructor and passed to every CropRecordsData this class creates.
    /// </summary>
    public CREventSource crNotificationSource;
    
    /// <summary>
    /// FormMain in Winforms is not designed to be used in WPF where the main UI paradigm is. However, At times new windows will need a form to be its "Owner."
    /// </summary>
    public Form MainForm { get; set; }
    
    /// <summary>
    /// Sets the owner through the form's native handle, because a WPF Window's Owner property only
    /// accepts another WPF Window. MainForm must be set first. Reading Handle creates the form's
    /// handle if it does not exist yet.
    /// </summary>
    public void SetWPFOwnerToMainForm(Window window)
    {
        // Get the Window handle for the main WinForms form
        var parentHandle = MainForm.Handle;

        // Set the Owner of the WPF window to the WinForms handle
        var helper = new WindowInteropHelper(window);
        helper.Owner = parentHandle;
    }

    /// <summary>
    /// Uses a default size of 20 x 20 and shows the window as a modal dialog.
    /// </summary>
    public void DisplayWPFWindow(TabbedView_ViewModel tabbedView, string title, ResizeMode resizeMode, System.Windows.Controls.UserControl content, ViewModelBase viewModel) => DisplayWPFWindow(tabbedView, title, resizeMode, content, viewModel, 20, 20);
    
    /// <summary>
    /// Always modal, and no extra view models get the parent window.
    /// </summary>
    public void DisplayWPFWindow(TabbedView_ViewModel tabbedView, string title, ResizeMode resizeMode, System.Windows.Controls.UserControl content, ViewModelBase viewModel, int width, int height) => DisplayWPFWindow(tabbedView, true, title, resizeMode, content, viewModel, width, height);
    
    /// <summary>
    /// Passes no extra view models, so only viewModel receives ParentWindow.
    /// </summary>
    public void DisplayWPFWindow(TabbedView_ViewModel tabbedView, bool showDialog, string title, ResizeMode resizeMode, System.Windows.Controls.UserControl content, ViewModelBase viewModel, int width, int height) => DisplayWPFWindow(tabbedView, showDialog, title, resizeMode, content, viewModel, width, height, null);
    /// <summary>
    /// Builds a CRWindow around the content, binds it to the view model, picks an owner and shows
    /// it. The owner is the tab host's ParentWindow when tabbedView is given. Otherwise it is
    /// MainForm, unless NoParentWindow is set, in which case the window has no owner and appears in
    /// the taskbar. With showDialog true this call blocks until the window closes, so FinishLoading
    /// runs after close; otherwise FinishLoading runs right after Show returns.
    /// </summary>
    public void DisplayWPFWindow(TabbedView_ViewModel tabbedView, bool showDialog, string title, ResizeMode resizeMode, System.Windows.Controls.UserControl content, ViewModelBase viewModel, int width, int height, List<ViewModelBase> ViewModelsToSetParentWindowOn, ImageSource icon = null, bool NoParentWindow = false)
    {
        // Only CanResizeWithGrip windows use manual sizing; every other mode sizes the window to
        // its content.
        SizeToContent sizeToContent = resizeMode != ResizeMode.CanResizeWithGrip ? SizeToContent.WidthAndHeight : SizeToContent.Manual;

        // Get Window
        Window window = null;
        if (tabbedView != null)
            window = tabbedView.ParentWindow;

        // In debug builds the title also carries the view model's type, for example "Edit Field
        // (ViewModel=<full type name>)".
        var title2 = GlobalFlags.IsDebug() ? $"{title} (ViewModel={viewModel.GetType()})" : title;

        // With no icon passed, the window falls back to the packaged application icon, loaded
        // through GetIconLowestRes.
        if (icon == null)
            icon = ImageSourceHelper.GetIconLowestRes(@"pack://application:,,,/JalmeDor;component/Resources/JalmeDor.ico");
        
        // Get screen resolution
        var screenWidth = SystemParameters.PrimaryScreenWidth;
        var screenHeight = SystemParameters.PrimaryScreenHeight;

        // Ensure window stays within screen size
        var maxWidth = screenWidth * 0.95;  // Allow slight margin
        var maxHeight = screenHeight * 0.95;

        // Clamps the requested size to 95% of the primary screen. For example, a 1000 x 800
        // request on a 1366 x 768 screen becomes 1000 x 729.6.
        double finalWidth = Math.Min(width, maxWidth);
        double finalHeight = Math.Min(height, maxHeight);
        
        // Ownerless windows are shown in the taskbar so they can still be found. Windows that
        // cannot be resized with a grip get the ToolWindow style.
        var newWindow = new CropRecordsWPF.CRWindow
        {
            //if in debug add viewmodel string for dev reasons.
            Title = title2,
            Content = content,
            SizeToContent = sizeToContent,
            WindowStartupLocation = WindowStartupLocation.CenterOwner,
            ResizeMode = resizeMode,
            ShowInTaskbar = NoParentWindow,
            //windowstyle resizemode differences can remove the min/max buttons especially in the way ResizeMode is used here.
            WindowStyle = resizeMode == ResizeMode.CanResizeWithGrip ? WindowStyle.SingleBorderWindow : WindowStyle.ToolWindow,
            Width = finalWidth,
            Height = finalHeight,
            Icon = icon
        };
        
        viewModel.ParentWindow = newWindow;
        if (window != null)
            newWindow.Owner = window;
        else if (!NoParentWindow)
            // It's not the most ideal solution but all windows need an owner to properly function the way opening to MainForm sets the owner. So I've set logic to set owner to MainForm for now if no parent window is provided.
            SetWPFOwnerToMainForm(newWindow);
        newWindow.DataContext = viewModel;

        viewModel.ParentWindow = newWindow;

        // Extra view models, such as the document inside a tab host, get the same window, so each
        // of them can reach it through ParentWindow.
        if (ViewModelsToSetParentWindowOn != null)
        {
            foreach (var newViewmodel in ViewModelsToSetParentWindowOn)
            {
                newViewmodel.ParentWindow = viewModel.ParentWindow;
            }
        }

        // Lets keyboard input reach this modeless WPF window while a WinForms message loop is
        // running. Without it, text input in modeless windows can fail to receive keystrokes.
        System.Windows.Forms.Integration.ElementHost.EnableModelessKeyboardInterop(newWindow);
        
        if (showDialog)
            newWindow.ShowDialog();
        else
        {
            newWindow.Show();
        }
        
        // Runs only after ShowDialog returns for modal windows, and immediately after Show for
        // modeless ones.
        viewModel.FinishLoading();
    }

    /// <summary>
    /// Creates a tab host with a fresh view and registers it with the existing Tab_Navigator, or
    /// with a new navigator whose ParentWindow is parentWindow. Unlike DisplayWPFTabbedWindow, it
    /// adds no document and shows no window; the caller does both.
    /// </summary>
    public TabbedView_ViewModel GetWpfTabbedViewModel(Window parentWindow = null, Tab_Navigator existingTabNavigator = null, bool autoClose = false)
    {
        var tabbedView_ViewModel = new TabbedView_ViewModel(this);
        tabbedView_ViewModel.AutoClose = autoClose;
        tabbedView_ViewModel.TabbedView_View = new TabbedView_View();
        var tabNavigator = existingTabNavigator;
        // When an existing navigator is passed, parentWindow is ignored.
        if (existingTabNavigator == null)
            tabNavigator = new Tab_Navigator(this) { ParentWindow = parentWindow };
        tabNavigator.TabbedViews.Add(tabbedView_ViewModel);
        tabbedView_ViewModel.Tab_Navigator = tabNavigator;
        
        return tabbedView_ViewModel;
    }

    /// <summary>
    /// Wraps one view model as the first document of a new tab host and shows that host in a
    /// window. Because DisplayWPFWindow gets no tabbedView, the window's owner is MainForm unless
    /// noParentWindow is true. parentWindow only sets the new navigator's ParentWindow and is
    /// ignored when existingTabNavigator is given.
    /// </summary>
    public void DisplayWPFTabbedWindow(bool showDialog, string title, ResizeMode resizeMode, ViewModelBase viewModel, int width, int height, ImageSource icon = null, Window parentWindow = null, Tab_Navigator existingTabNavigator = null, bool noParentWindow = false, string screenID = null, bool autoClose = false)
    {
        var tabbedView_ViewModel = new TabbedView_ViewModel(viewModel.App);
        tabbedView_ViewModel.AutoClose = autoClose;
        tabbedView_ViewModel.TabbedView_View = new TabbedView_View();
        Tab_Navigator tabNavigator = existingTabNavigator;
        if (existingTabNavigator == null)
        {
            tabNavigator = new Tab_Navigator(this);
            tabNavigator.ParentWindow = parentWindow;
        }

        tabNavigator.TabbedViews.Add(tabbedView_ViewModel);
        tabbedView_ViewModel.Tab_Navigator = tabNavigator;
        // screenID is passed on with the document to AddDocument.
        tabbedView_ViewModel.AddDocument(viewModel, screenID);
        // The back-reference lets the document reach the tab host that holds it.
        viewModel.TabbedView = tabbedView_ViewModel;

        // The document is listed here so it receives the same ParentWindow as the tab host once
        // DisplayWPFWindow creates the window.
        List<ViewModelBase> ViewModelsToSetParentWindowOnTo = new List<ViewModelBase>();
        ViewModelsToSetParentWindowOnTo.Add(viewModel);
        DisplayWPFWindow(null, showDialog, title, resizeMode, tabbedView_ViewModel.TabbedView_View, tabbedView_ViewModel, width, height, ViewModelsToSetParentWindowOnTo, icon, noParentWindow);
    }


    #endregion Screen_Management

    #region Navigation_Management

    // This represents the screens current state. Including toolbars, etc. It's copied as a history item every time a 'major' change is made.
    private NavigationState _NavigationState = new NavigationState();
    /// <summary>
    /// Returns the live instance, not a copy. History entries are separate NavigationStateSaved
    /// snapshots produced by Save.
    /// </summary>
    public NavigationState NavigationState
    {
        get
        {
            return _NavigationState;
        }
    }

    /// <summary>
    /// The back stack grows on each SaveNavigationState and NavigateForward. The forward stack is
    /// filled by NavigateBack and emptied whenever SaveNavigationState records a new state.
    /// </summary>
    private Stack<NavigationStateSaved> BackHistory = new Stack<NavigationStateSaved>();
    private Stack<NavigationStateSaved> ForwardHistory = new Stack<NavigationStateSaved>();

    #endregion Navigation_Management

    #region NonNavigation_GlobalState

    /// <summary>
    /// Must be called before DisplayScreen, which adds screens to this control.
    /// </summary>
    public void SetScreenViewer(System.Windows.Forms.Control screenViewer)
    {
        _ScreenViewerContainer = screenViewer;
    }

    /// <summary>
    /// Accessor for the CropRecords table object.
    /// The object is created if it hasn't been used yet.
    /// </summary>
    public CropRecordsData Data
    {
        get
        {
            // The constructor already creates the data object, so this rebuilds it only if _Data
            // has been set back to null.
            if (_Data == null)
            {
                _Data = new CropRecordsData(crNotificationSource);
            }
            return _Data;
        }
    }

    #endregion

    public CropRecordsApp()
    {
        // The event source must exist before CropRecordsData is built, because it is passed to
        // CropRecordsData's constructor.
        crNotificationSource = new CREventSource();
        _Data = new CropRecordsData(crNotificationSource);
    }

    public void Display_CropPlanting_View(string subScreenName)
    {
        // A new control is built on every call; no screen instance is reused between visits.
        var cropPlanting_View = GetCRUserControl<CropPlanting_View>();
        cropPlanting_View.Display(subScreenName);
    }

    /// <summary>
    /// Returns without showing anything when field is null. With a tab host, the editor opens
    /// through the navigator from the user's service provider. Otherwise, if MainForm is set and a
    /// user is logged in, it loads the view model and opens a non-modal 1000 x 800 window owned by
    /// MainForm. If neither path applies, nothing is shown.
    /// </summary>
    public async Task DisplayEditFieldScreen(TabbedView_ViewModel tabbedView, ClientDeviceUser clientDeviceUser, Field field, Farm_Desktop farm)
    {
        if (field == null)
            return;
        
        if (tabbedView != null)
        {
            var navigator = clientDeviceUser.CurrentUser.ServiceProvider.GetRequiredService<EditFieldViewView_TabNavigator>();
            await navigator.DisplayEditFieldViewView(tabbedView, farm, field);
            return;
        }

        if (MainForm != null)
        {
            var width = 1000;
            var height = 800;
            var currentUser = clientDeviceUser.CurrentUser;
            if (currentUser == null)
                return;
            var editFieldView_WPF_ViewModel = currentUser.ServiceProvider.GetRequiredService<EditFieldView_WPF_ViewModel>();
            // Load is awaited before the window is created, so the window opens with its data
            // already loaded.
            await editFieldView_WPF_ViewModel.Load(this, field, farm);

            DisplayWPFWindow(null, false, "Edit Field", ResizeMode.CanResizeWithGrip, new EditFieldView_WPF(), editFieldView_WPF_ViewModel, width, height);
        }
    }

    /// <summary>
    /// Sizes the modal window 50 pixels smaller than MainForm in each direction; a 1280 x 1024 form
    /// gives 1230 x 974 before the 95% screen clamp. Because the window is modal, the returned Task
    /// completes only after it closes.
    /// </summary>
    public async Task DisplayVariableRatePrescriptionScreen(VariableRatePrescription prescription, ClientDeviceUser clientDeviceUser, Farm_Desktop farm)
    {
        var prescAppWidthOffset = 50;
        var prescAppHeightOffset = 50;
        
        var width = MainForm.Width - prescAppWidthOffset;
        var height = MainForm.Height - prescAppHeightOffset;

        var currentUser = clientDeviceUser.CurrentUser;

        // Create the WPF ViewModel
        var viewModel = currentUser.ServiceProvider.GetRequiredService<VariableRatePrescriptionWPFView_ViewModel>();
        await viewModel.SetApp(farm, prescription);
        viewModel.ShowTabCloseButton = false;

        // Now start the WPF window
        DisplayWPFTabbedWindow(true, "Variable Rate Prescription", ResizeMode.CanResizeWithGrip, viewModel, width,height);
    }

    /// <summary>
    /// Shows a modal 500 x 500 picker and returns SelectedColor after it closes. The result equals
    /// the input unless the picker changed it.
    /// </summary>
    public string Display_ColorPicker(string selectedColor)
    {
        DalbeZo.Views.ColorPicker.CRColorPicker_ViewModel viewModel = new DalbeZo.Views.ColorPicker.CRColorPicker_ViewModel();
        viewModel.SelectedColor = selectedColor;
        DalbeZo.Views.ColorPicker.CRColorPicker view = new DalbeZo.Views.ColorPicker.CRColorPicker();
        view.DataContext = viewModel;
        
        DisplayWPFWindow(null, true, "Select Color", ResizeMode.NoResize, view, viewModel, 500, 500);

        return viewModel.SelectedColor;
    }

    public void Display_Farm_View()
    {
        var farm_View = GetCRUserControl<Farm_View>();
        farm_View.Display();
    }

    public void Display_Farm_View(string subScreenName)
    {
        var farm_View = GetCRUserControl<Farm_View>();
        farm_View.Display(subScreenName);
    }

    public void Display_FarmCrops_View()
    {
        var farm_View = GetCRUserControl<Farm_View>();
        // The sub-screen is passed as the enum member's name, which is the string
        // Farm_View.Display receives.
        farm_View.Display(Farm_View_SubScreenType.Crops.ToString());
    }

    public void Display_FarmMaps_View2(ClientDeviceUser clientDeviceUser, Farm_Desktop farm)
    {
        // The user comes from NavigationState, not from the clientDeviceUser parameter. The method
        // returns without showing anything when no user is logged in.
        var currentUser = NavigationState.ClientDeviceUser.CurrentUser;
        if (currentUser == null)
            return;
        var viewModel = currentUser.ServiceProvider.GetRequiredService<FarmMaps_View_ViewModel>();
        viewModel.Load(this, farm);
        
        viewModel.ShowTabCloseButton  = false;
        // Non-modal, so this method returns while the window stays open.
        DisplayWPFTabbedWindow(false, "Farm Maps", ResizeMode.CanResizeWithGrip, viewModel, 1000, 600);
    }

    public void Display_FertilizeFields_View()
    {
        var farm_View = GetCRUserControl<Farm_View>();
        farm_View.Display(Farm_View_SubScreenType.Fertilizing.ToString());
    }

    public void Display_ScoutFields_View()
    {
        var farm_View = GetCRUserControl<Farm_View>();
        farm_View.Display(Farm_View_SubScreenType.Scouting.ToString());
    }

    public void Display_FieldWork_View()
    {
        var farm_View = GetCRUserControl<Farm_View>();
        farm_View.Display(Farm_View_SubScreenType.FieldWork.ToString());
    }

    public void Display_FieldWorkOrderViewerWPF_View(ClientDeviceUser clientDeviceUser, FieldWorkOrder fieldWorkOrder)
    {
        // Like the farm maps screen, this takes the user from NavigationState rather than from the
        // parameter.
        var currentUser = NavigationState.ClientDeviceUser.CurrentUser;
        if (currentUser == null)
            return;
        var viewModel = currentUser.ServiceProvider.GetRequiredService<FieldWorkOrder_View_ViewModel>();
        viewModel.SetApp(this, fieldWorkOrder);
        viewModel.ShowTabCloseButton  = false;
        DisplayWPFTabbedWindow(false, "FieldWorkOrder", ResizeMode.CanResizeWithGrip, viewModel, 1000, 600);
    }

    public void Display_GeneralFarmReport_View()
    {
        GeneralFarmReport_View generalFarmReport_View = GetCRUserControl<GeneralFarmReport_View>();
        generalFarmReport_View.Display();
    }

    public void Display_Harvest_View()
    {
        var farm_View = GetCRUserControl<Farm_View>();
        farm_View.Display(Farm_View_SubScreenType.Harvest.ToString());
    }

    public void Display_PickUser_View()
    {
        var pickUser_View = GetCRUserControl<DalbeZo.Views.Login.PickUser_View2>();
        pickUser_View.Display();
    }

    public void Display_SeedFields_View()
    {
        var farm_View = GetCRUserControl<Farm_View>();
        farm_View.Display(Farm_View_SubScreenType.Seed.ToString());
    }

    public void Display_SprayFields_View()
    {
        var farm_View = GetCRUserControl<Farm_View>();
        farm_View.Display(Farm_View_SubScreenType.Spraying.ToString());
    }
    
    public void Display_SoilSamplingLogistics_View(ClientDeviceUser clientDeviceUser, Company company, Company grower, Farm_Desktop farm)
    {
        // Each logistics screen resolves its view model from the logged-in user's service provider
        // and returns without showing anything when no user is logged in.
        var currentUser = clientDeviceUser.CurrentUser;
        if (currentUser == null)
            return;
        var viewModel = currentUser.ServiceProvider.GetRequiredService<SoilSamplingLogisticsView_ViewModel>();
        
        viewModel.SetApp(this, company, grower, farm);
        // Hides the close button on the single tab, so the screen can only be closed with its
        // window.
        viewModel.ShowTabCloseButton  = false;
        DisplayWPFTabbedWindow(false, "Soil Sampling Logistics", ResizeMode.CanResizeWithGrip, viewModel, 1000, 600);
    }

    public void Display_RxandReportsLogistics_View(ClientDeviceUser clientDeviceUser, Company company, Company grower, Farm_Desktop farm)
    {
        var currentUser = clientDeviceUser.CurrentUser;
        if (currentUser == null)
            return;
        var viewModel = currentUser.ServiceProvider.GetRequiredService<RxandReportsLogisticsView_ViewModel>();
        
        viewModel.SetApp(this, company, grower, farm);
        viewModel.ShowTabCloseButton  = false;
        DisplayWPFTabbedWindow(false, "Rx and Reports Logistics", ResizeMode.CanResizeWithGrip, viewModel, 1000, 600);
    }
    
    public void Display_SwatMapsLogistics_View(ClientDeviceUser clientDeviceUser, Company company, Company grower, Farm_Desktop farm)
    {
        var currentUser = clientDeviceUser.CurrentUser;
        if (currentUser == null)
            return;

        var viewModel = currentUser.ServiceProvider.GetRequiredService<SwatMapsLogisticsView_ViewModel>();
        
        // Unlike its sibling screens, this view model is not given the app instance.
        viewModel.SetApp(company, grower, farm);
        viewModel.ShowTabCloseButton  = false;
        DisplayWPFTabbedWindow(false, "Swat Maps Logistics", ResizeMode.CanResizeWithGrip, viewModel, 1000, 600);
    }
    
    public void Display_Responsibilities_View(ClientDeviceUser clientDeviceUser, Company company, Company grower, Farm_Desktop farm)
    {
        var currentUser = clientDeviceUser.CurrentUser;
        if (currentUser == null)
            return;
        var viewModel = currentUser.ServiceProvider.GetRequiredService<CompanyFarmResponsibilitiesView_ViewModel>();

        // Only company reaches this view model; grower and farm are not passed on.
        viewModel.SetApp(this, company);
        viewModel.ShowTabCloseButton = false;
        DisplayWPFTabbedWindow(false, "Company Farm Responsibilities", ResizeMode.CanResizeWithGrip, viewModel, 1000, 600);
    }

    public void Display_MappingLogistics_View(ClientDeviceUser clientDeviceUser, Company company, Company grower, Farm_Desktop farm)
    {
        var currentUser = clientDeviceUser.CurrentUser;
        if (currentUser == null)
            return;
        var viewModel = currentUser.ServiceProvider.GetRequiredService<MappingLogistics_View_ViewModel>();

        viewModel.SetApp(this, company, grower, farm);
        viewModel.ShowTabCloseButton = false;
        DisplayWPFTabbedWindow(false, "Mapping Logistics", ResizeMode.CanResizeWithGrip, viewModel, 1000, 600);
    }

    public void Display_LogisticsTasks_View(ClientDeviceUser clientDeviceUser, Company company)
    {
        var currentUser = clientDeviceUser.CurrentUser;
        if (currentUser == null)
            return;
        var viewModel = currentUser.ServiceProvider.GetRequiredService<LogisticsTasks_View_ViewModel>();
        
        viewModel.SetApp(this, company);
        viewModel.ShowTabCloseButton  = false;
        DisplayWPFTabbedWindow(false, "Tasks", ResizeMode.CanResizeWithGrip, viewModel, 1000, 600);
    }

    public void Display_SprayReportEditor_View()
    {
        // The spray report editor stands as the WPF spray report (Reports/SprayReportWPF).
        var clientDeviceUser = NavigationState.ClientDeviceUser;
        // Needs a logged-in user. The farm is built from the user's database info and the FarmID
        // currently held in NavigationState.
        if (clientDeviceUser?.CurrentUser == null)
            return;
        var viewModel = clientDeviceUser.CurrentUser.ServiceProvider.GetRequiredService<DalbeZo.Views.Reports.SprayReportWPF.SprayReport_ViewModel>();
        viewModel.App = this;
        viewModel.SetApp(new Farm_Desktop(clientDeviceUser.dbinfo, NavigationState.FarmID), null);
        DisplayWPFTabbedWindow(false, "Spray Report", ResizeMode.CanResizeWithGrip, viewModel, 1000, 600);
    }

    public void Display_User_View()
    {
        var userView = GetCRUserControl<User_View2>();
        userView.Display();
    }

    // Shows the EULA page
    public void DisplayUserLoginEulaPage(EulaStatus eulaStatus, IEulaStatusService eulaStatusService)
    {
        // The window is 50 pixels smaller than MainForm each way and modal, so this call blocks
        // until the agreement window closes.
        var eulaAppWidthOffset = 50;
        var eulaAppHeightOffset = 50;
        
        var width = MainForm.Width - eulaAppWidthOffset;
        var height = MainForm.Height - eulaAppHeightOffset;

        LoginEulaPageViewModel viewModel = new LoginEulaPageViewModel(eulaStatus, eulaStatusService);

        // Now start the WPF window
        DisplayWPFWindow(null , "End User License Agreement", ResizeMode.CanResizeWithGrip, new LoginEulaPageView(), viewModel, width,height);
    }

    public void Display_VariableRate_View()
    {
        var variableRate_View = GetCRUserControl<Farm_View>();
        variableRate_View.Display(Farm_View_SubScreenType.VariableRate.ToString());
    }
    
    private T GetCRUserControl<T>() where T : CRUserControl, new()
    {
        // The control receives this app before Display is called, so it can reach the app while it
        // loads.
        var crUserControl = new T();
        crUserControl.App = this;
        return crUserControl;
    }

    /// <summary>
    /// The new screen loads its data with ScreenParameter before the old screen is deactivated,
    /// cleaned up and disposed. The container is then cleared, the new control is added and
    /// activated, and its picker mode is copied into NavigationState.
    /// </summary>
    public void DisplayScreen(CRUserControl crUserControl, string ScreenParameter)
    {
        // Set data on screen (sets default subscreen, clears out any fields etc).
        crUserControl.RefreshData(ScreenParameter);

        if (_ActiveCRUserControl != null)
        {
            _ActiveCRUserControl?.SetInactive();
            _ActiveCRUserControl?.CleanUp();
            _ActiveCRUserControl?.Dispose();
            _ActiveCRUserControl = null;
        }

        _ScreenViewerContainer.Controls.Clear();
        _ScreenViewerContainer.Controls.Add(crUserControl);
        _ActiveCRUserControl = crUserControl;
        crUserControl.SetActive();

        _NavigationState.FarmAndFieldPickerMode = crUserControl.FarmAndFieldPickerMode();

        // Docking to Fill makes the screen take the container's full client area.
        crUserControl.Dock = DockStyle.Fill;
    }

    public void BackButtonPressed()
    {
        // Does nothing when no screen is active.
        _ActiveCRUserControl?.BackButtonPressed();
    }

    public void ForwardButtonPressed()
    {
        _ActiveCRUserControl?.ForwardButtonPressed();
    }

    public void UpButtonPressed()
    {
        _ActiveCRUserControl?.UpButtonPressed();
    }

    public void SaveNavigationState()
    {
        // Does nothing before the first screen is shown.
        if (_ActiveCRUserControl == null)
            return;

        // Records the current screen and sub-screen. Saving starts a new path through the screens,
        // so the forward stack is cleared.
        BackHistory.Push(_NavigationState.Save(_ActiveCRUserControl.Name, _ActiveCRUserControl.SubScreenName));
        ForwardHistory.Clear();
    }

    /// <summary>
    /// For example, a user views screen A, SaveNavigationState records A, and the user then opens
    /// B. NavigateBack pushes B's state onto the forward stack, pops A, restores it and rebuilds A
    /// by name. With an empty back stack, nothing happens.
    /// </summary>
    public void NavigateBack()
    {
        if (BackHistory.Count > 0)
        {
            //this has to be called before we swtich screens because this is a singleton variable.
            ForwardHistory.Push(_NavigationState.Save(_ActiveCRUserControl.Name, _ActiveCRUserControl.SubScreenName));
            var historyItem = BackHistory.Pop();
            // State is restored before the screen is rebuilt, so the rebuilt screen reads the
            // restored values.
            _NavigationState.LoadSavedState(historyItem);
            NavigateToScreenByName(historyItem.ScreenName, historyItem.SubScreenName);
        }
    }

    /// <summary>
    /// Maps a saved screen name back to its Display method. Names not listed are ignored, so the
    /// history entry is used up without changing the screen. The saved SubScreenName is passed on
    /// only for CropPlanting_View and Farm_View; the other cases use fixed sub-screens.
    /// </summary>
    private void NavigateToScreenByName(string ScreenName, string SubScreenName)
    {
        switch (ScreenName)
        {
            case "CropPlanting_View":
                Display_CropPlanting_View(SubScreenName);
                break;
            case "FarmCrops_View":
                Display_FarmCrops_View();
                break;
            case "Farm_View":
                Display_Farm_View(SubScreenName);
                break;
            case "FertilizeFields_View":
                Display_FertilizeFields_View();
                break;
            case "FieldWork_View":
                Display_FieldWork_View();
                break;
            case "GeneralFarmReport_View":
                Display_GeneralFarmReport_View();
                break;
            case "Harvest_View":
                Display_Harvest_View();
                break;
            case "PickUser_View2":
                Display_PickUser_View();
                break;
            case "SeedFields_View":
                Display_SeedFields_View();
                break;
            case "SprayFieldsView":
                Display_SprayFields_View();
                break;
            case "SprayReportEditor_View":
                Display_SprayReportEditor_View();
                break;
            case "User_View":
            // Both names open the same user screen.
            case "User_View2":
                Display_User_View();
                break;
            case "VariableRate_View":
                Display_VariableRate_View();
                break;
        }
    }

    public void DisplayVRNotEnabledWarning()
    {
        // The message box is owned by MainForm and blocks until it is dismissed.
        System.Windows.Forms.MessageBox.Show(MainForm, "To use this functionality you must purchase a license.", "Unlicensed!");
    }

    public void NavigateForward()
    {
        if (ForwardHistory.Count > 0)
        {
            //this has to be called before we switch screens because this is a singleton variable.
            BackHistory.Push(_NavigationState.Save(_ActiveCRUserControl.Name, _ActiveCRUserControl.SubScreenName));
            var historyItem = ForwardHistory.Pop();
            _NavigationState.LoadSavedState(historyItem);
            NavigateToScreenByName(historyItem.ScreenName, historyItem.SubScreenName);
        }
    }

    #region Updates

    /// <summary>
    /// Starts an .msi or .exe installer and closes MainForm so the running copy can be replaced.
    /// Missing files and other extensions are ignored without notice.
    /// </summary>
    public void InstallUpdate(string updatePath)
    {
        if (!File.Exists(updatePath))
        {
            return;
        }
        
        FileInfo fileInfo = new FileInfo(updatePath);
        
        if (!fileInfo.Extension.Equals(".msi", StringComparison.OrdinalIgnoreCase) && 
            !fileInfo.Extension.Equals(".exe", StringComparison.OrdinalIgnoreCase))
        {
            return;
        }
        
        try
        {
            // Shell execution is needed so that .msi files open through the Windows Installer; an
            // .msi cannot be started as a process directly.
            ProcessStartInfo startInfo = new ProcessStartInfo
            {
                FileName = updatePath,
                UseShellExecute = true
            };
            
            // Start the installer process
            System.Diagnostics.Process.Start(startInfo);
            
            // Close the current application (which is now outdated)
            MainForm?.Close();
        }
        catch (Exception ex)
        {
            // When the installer cannot be started, the error is only written to the console, and
            // MainForm stays open.
            Console.WriteLine($"Error starting process: {ex.Message}");
        }
    }

    #endregion

    /// <summary>
    /// Looked up again on each read, from the login database info in NavigationState.
    /// </summary>
    public LoginDatabaseSetting DatabaseSettings => LoginDatabaseSetting_Manager.GetDatabaseSettings(this.NavigationState.logindbinfo);
}

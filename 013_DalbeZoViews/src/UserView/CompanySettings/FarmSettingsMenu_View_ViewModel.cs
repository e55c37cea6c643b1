/*
 * View model for the farm settings menu. It holds one farm and the company that owns it. Each menu
 * command asks a matching injected tab navigator to open a settings page in the current
 * TabbedView. SetApp must run before any command, because it sets App, the farm, the company and
 * the variable-rate flag that the actions read. Farm pages (settings, users, sharing, variable
 * rate, swat maps) receive the farm. Company pages (company settings, the two integration settings
 * pages, product mixes, invoicing) receive the owning company. The Show* properties are bindable
 * visibility flags that raise change notifications when set.
 */
using System.Windows.Input;
using DalbeZo.Views.MainWPF.TabbedView;
using CropRecordsPCL;
using CropRecordsWPF;
using CropRecordsClientDB;
using System;

namespace DalbeZo.Views.UserView.CompanySettings;

[SRDITransient]
public class FarmSettingsMenu_View_ViewModel : ViewModelBase
{
    /// <summary>
    /// Each navigator opens one settings page as a tab. All of them come from the constructor and
    /// are readonly for the view model's lifetime.
    /// </summary>
    private readonly EditProductMixes_View_TabNavigator _editProductMixesViewTabNavigator;
    private readonly FarmSettingsView_TabNavigator _farmSettingsViewTabNavigator;
    private readonly FarmSharingView_TabNavigator _farmSharingViewTabNavigator;
    private readonly FarmSwatMapsOverviewView_TabNavigator _farmSwatMapsOverviewViewTabNavigator;
    private readonly FarmVariableRateSettingsView_TabNavigator _farmVariableRateSettingsViewTabNavigator;
    private readonly GrowerInvoicingViewView_TabNavigator _growerInvoicingViewViewTabNavigator;
    private readonly CompanySettingsView_TabNavigator _companySettingsViewTabNavigator;
    private readonly CompanyJohnDeereSettingsView_TabNavigator _companyJohnDeereSettingsViewTabNavigator;
    private readonly CompanyClimateFieldViewSettingsView_TabNavigator _companyClimateFieldViewSettingsViewTabNavigator;
    private readonly FarmUsersView_TabNavigator _farmUsersViewTabNavigator;
    private ClientDeviceUser clientDeviceUser;

    private string _farmName = "";
    private Farm_Desktop farm;
    /// <summary>
    /// The farm's owning company, taken from farm.OwnedByCompany in SetApp. The company-level
    /// commands pass it to their navigators.
    /// </summary>
    private Company grower;
    /// <summary>
    /// A snapshot of App.NavigationState.VREnabled taken in SetApp. It keeps that value until
    /// SetApp is called again, so later changes to the navigation state are not seen here.
    /// </summary>
    private bool vrEnabled = false;
    private bool showGrowerJDSettings;

    private bool showGrowerClimateFieldViewSettings;

    /// <summary>
    /// These three flags start from GlobalFlags.IsDebug(), so maintenance, debug-only and invoicing
    /// items are visible from the start only in debug runs, unless a setter changes them.
    /// </summary>
    private bool showMaintenanceFunctions = GlobalFlags.IsDebug();
    private bool showInDebugMode = GlobalFlags.IsDebug();
    private bool showInvoicing = GlobalFlags.IsDebug();

    public FarmSettingsMenu_View_ViewModel(CompanySettingsView_TabNavigator companySettingsViewTabNavigator,
        CompanyJohnDeereSettingsView_TabNavigator companyJohnDeereSettingsViewTabNavigator,
        CompanyClimateFieldViewSettingsView_TabNavigator companyClimateFieldViewSettingsViewTabNavigator,
        FarmUsersView_TabNavigator farmUsersViewTabNavigator,
        EditProductMixes_View_TabNavigator editProductMixesViewTabNavigator,
        FarmSettingsView_TabNavigator farmSettingsViewTabNavigator, FarmSharingView_TabNavigator farmSharingViewTabNavigator,
        FarmSwatMapsOverviewView_TabNavigator farmSwatMapsOverviewViewTabNavigator,
        FarmVariableRateSettingsView_TabNavigator farmVariableRateSettingsViewTabNavigator,
        GrowerInvoicingViewView_TabNavigator growerInvoicingViewViewTabNavigator,
        ClientDeviceUser clientDeviceUser)
    {
        this.clientDeviceUser = clientDeviceUser;
        _editProductMixesViewTabNavigator = editProductMixesViewTabNavigator;
        _farmSettingsViewTabNavigator = farmSettingsViewTabNavigator;
        _farmSharingViewTabNavigator = farmSharingViewTabNavigator;
        _farmSwatMapsOverviewViewTabNavigator = farmSwatMapsOverviewViewTabNavigator;
        _farmVariableRateSettingsViewTabNavigator = farmVariableRateSettingsViewTabNavigator;
        _growerInvoicingViewViewTabNavigator = growerInvoicingViewViewTabNavigator;
        _companySettingsViewTabNavigator = companySettingsViewTabNavigator;
        _companyJohnDeereSettingsViewTabNavigator = companyJohnDeereSettingsViewTabNavigator;
        _companyClimateFieldViewSettingsViewTabNavigator = companyClimateFieldViewSettingsViewTabNavigator;
        _farmUsersViewTabNavigator = farmUsersViewTabNavigator;
    }

    public override Type WPFViewType()
    {
        return typeof(FarmSettingsMenu_View);
    }

    /// <summary>
    /// The setter also rebuilds the header. For example, setting "North" gives HeaderText "Farm
    /// Settings - North". A notification is raised even when the value is unchanged.
    /// </summary>
    public string FarmName
    {
        get => _farmName;
        set
        {
            _farmName = value;
            OnPropertyChanged(nameof(FarmName));
            HeaderText = $"Farm Settings - {_farmName}";
        }
    }

    public bool ShowGrowerJDSettings
    {
        get => showGrowerJDSettings;
        set
        {
            showGrowerJDSettings = value;
            OnPropertyChanged(nameof(ShowGrowerJDSettings));
        }
    }

    public bool ShowGrowerClimateFieldViewSettings
    {
        get => showGrowerClimateFieldViewSettings;
        set
        {
            showGrowerClimateFieldViewSettings = value;
            OnPropertyChanged(nameof(ShowGrowerClimateFieldViewSettings));
        }
    }

    public bool ShowMaintenanceFunctions
    {
        get => showMaintenanceFunctions;
        set
        {
            showMaintenanceFunctions = value;
            OnPropertyChanged(nameof(ShowMaintenanceFunctions));
        }
    }

    public bool ShowInDebugMode
    {
        get => showInDebugMode;
        set
        {
            showInDebugMode = value;
            OnPropertyChanged(nameof(ShowInDebugMode));
        }
    }

    public bool ShowInvoicing
    {
        get => showInvoicing;
        set
        {
            showInvoicing = value;
            OnPropertyChanged(nameof(ShowInvoicing));
        }
    }

    /// <summary>
    /// Requires a non-null farm, because OwnedByCompany is read from it. App is assigned before
    /// App.NavigationState is read, so this order must stay. Both integration settings flags are
    /// set to true on every call, whatever the farm.
    /// </summary>
    public void SetApp(CropRecordsApp app, Farm_Desktop farm)
    {
        App = app;
        this.farm = farm;
        grower = farm.OwnedByCompany;
        FarmName = farm.FarmName;
        vrEnabled = App.NavigationState.VREnabled;
        ShowGrowerJDSettings = true;
        ShowGrowerClimateFieldViewSettings = true;
    }

    /// <summary>
    /// This class subscribes to no events of its own; subscribing and unsubscribing are left
    /// entirely to the base class.
    /// </summary>
    public override void SubscribeEvents()
    {
        base.SubscribeEvents();
    }

    public override void UnsubscribeEvents()
    {
        base.UnsubscribeEvents();
    }

    private ICommand growerSettingsCommand;

    /// <summary>
    /// Created on first read and then cached, so every binding gets the same command instance.
    /// </summary>
    public ICommand GrowerSettingsCommand =>
        growerSettingsCommand ?? (growerSettingsCommand = new DelegateCommand(GrowerSettingsAction));

    private void GrowerSettingsAction()
    {
        // GetAwaiter().GetResult() blocks the calling thread until the navigator's task completes.
        // If the tab is opened from the UI thread, the UI waits for it.
        if (TabbedView != null) _companySettingsViewTabNavigator.DisplayCompanySettingsView(TabbedView, grower).GetAwaiter().GetResult();
    }

    private ICommand growerJDSettingsCommand;

    public ICommand GrowerJDSettingsCommand =>
        growerJDSettingsCommand ?? (growerJDSettingsCommand = new DelegateCommand(GrowerJDSettingsAction));

    private void GrowerJDSettingsAction()
    {
        // A company-level page, so it receives the owning company, not the farm. It does nothing
        // when TabbedView is null.
        if (TabbedView != null) _companyJohnDeereSettingsViewTabNavigator.DisplayCompanyJohnDeereSettingsView(TabbedView, grower);
    }

    private ICommand growerClimateFieldViewSettingsCommand;

    public ICommand GrowerClimateFieldViewSettingsCommand =>
        growerClimateFieldViewSettingsCommand ?? (growerClimateFieldViewSettingsCommand = new DelegateCommand(GrowerClimateFieldViewSettingsAction));

    private void GrowerClimateFieldViewSettingsAction()
    {
        if (TabbedView != null) _companyClimateFieldViewSettingsViewTabNavigator.DisplayCompanyClimateFieldViewSettingsView(TabbedView, grower);
    }

    private ICommand farmSettingsCommand;

    public ICommand FarmSettingsCommand =>
        farmSettingsCommand ?? (farmSettingsCommand = new DelegateCommand(FarmSettingsAction));

    private void FarmSettingsAction()
    {
        // A farm-level page. It receives the farm stored by SetApp.
        if (TabbedView != null) _farmSettingsViewTabNavigator.DisplayFarmSettingsView(TabbedView, farm);
    }

    private ICommand farmUsersCommand;

    public ICommand FarmUsersCommand =>
        farmUsersCommand ?? (farmUsersCommand = new DelegateCommand(FarmUsersAction));

    private void FarmUsersAction()
    {
        if (TabbedView != null) _farmUsersViewTabNavigator.DisplayFarmUsersView(TabbedView, farm);
    }

    private ICommand farmSharingCommand;

    public ICommand FarmSharingCommand =>
        farmSharingCommand ?? (farmSharingCommand = new DelegateCommand(FarmSharingAction));

    private void FarmSharingAction()
    {
        if (TabbedView != null) _farmSharingViewTabNavigator.DisplayFarmSharingView(TabbedView, farm);
    }

    private ICommand farmVRSettingsCommand;

    public ICommand FarmVRSettingsCommand =>
        farmVRSettingsCommand ?? (farmVRSettingsCommand = new DelegateCommand(FarmVRSettingsAction));

    /// <summary>
    /// Opens the page only when variable rate was enabled at SetApp time. Otherwise App shows its
    /// warning, and the warning appears whether or not TabbedView is set.
    /// </summary>
    private void FarmVRSettingsAction()
    {
        if (vrEnabled)
        {
            if (TabbedView != null) _farmVariableRateSettingsViewTabNavigator.DisplayFarmVariableRateSettingsView(TabbedView, farm);
        }
        else
        {
            App.DisplayVRNotEnabledWarning();
        }
    }

    /// <summary>
    /// A new command is built on every read of this property, unlike the cached commands above. It
    /// calls the navigator even when TabbedView is null.
    /// </summary>
    public ICommand FarmSwatMapsCommand => new DelegateCommand(() =>
    {
        _farmSwatMapsOverviewViewTabNavigator.DisplayFarmSwatMapsOverviewView(TabbedView, farm);
    });

    /// <summary>
    /// A new command on each read. Product mixes are opened for the owning company rather than the
    /// farm.
    /// </summary>
    public ICommand FarmProductMixesCommand => new DelegateCommand(() =>
    {
        if (TabbedView != null) _editProductMixesViewTabNavigator.Display_EditProductMixes_View(TabbedView, grower);
    });

    /// <summary>
    /// A new command on each read. The invoicing page gets the owning company. Whether the menu
    /// entry shows is controlled separately by ShowInvoicing.
    /// </summary>
    public ICommand InvoicingCommand => new DelegateCommand(() =>
    {
        if (TabbedView != null) _growerInvoicingViewViewTabNavigator.DisplayGrowerInvoicingView(TabbedView, grower);
    });

    /// <summary>
    /// Holds no resources of its own to release; cleanup is done by the base class.
    /// </summary>
    public override void Dispose()
    {
        base.Dispose();
    }
}

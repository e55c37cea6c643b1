/*
 * View model for a single farm of a grower company. SetApp stores the app and the grower's company
 * ID, and SetData fills the farm ID, name, location and one child view model per consultant group
 * from a server farm record. The link command hands this farm's ID to the popup view model and
 * opens the popup. The OK command then asks the server to grant the chosen consultant group access
 * to this farm. On success it closes the popup and reloads the whole company, applying only the
 * record whose ID matches the current farm ID. SetData must therefore have run before a refresh
 * can find anything.
 */
using DalbeZo.Views.MainWPF.TabbedView;
using CropRecordsClientDB;
using CropRecordsClientDB_Standard;
using CropRecordsPCL;
using CropRecordsPCL.ServerConnection;
using CropRecordsPCL.Sync;
using CropRecordsWPF;
using SkiaSharp;
using System;
using System.ComponentModel;
using System.Linq;
using System.Runtime.InteropServices;
using System.Threading.Tasks;
using System.Windows.Input;

namespace DalbeZo.Views.UserView.AdminSystemFarms;

/// <summary>
///   Interaction logic for AdminFarmManagement_Grower_Farm_View.xaml
/// </summary>
public partial class AdminFarmManagement_Grower_Farm_View
{
    public AdminFarmManagement_Grower_Farm_View()
    {
        InitializeComponent();
    }
}

[CropRecordsPCL.SRDITransient]
public class AdminFarmManagement_Grower_Farm_ViewModel : ViewModelBase
{
    private readonly AdminFarmDetails_TabNavigator _adminFarmDetailsTabNavigator;
    private MELLAREXServerConnection _serverConnection;
    private ClientDeviceUser _clientDeviceUser;
    /// <summary>
    /// Set by SetApp and read by RefreshData, which reloads this company from the server.
    /// </summary>
    private Guid _companyID = Guid.Empty;
    /// <summary>
    /// Set by SetData. Used to pick this farm out of the company's farm list and as the target of
    /// the link and details commands.
    /// </summary>
    private Guid _farmID = Guid.Empty;
    private string _farmName = "";
    private string _location = "";
    private bool _showLinkPopup = false;

    public AdminFarmManagement_Grower_Farm_ViewModel(ClientDeviceUser clientDeviceUser, MELLAREXServerConnection serverConnection, AdminFarmManagement_Grower_Farm_LinkToConsultantGroup_ViewModel linkToConsultantGroupViewModel, AdminFarmDetails_TabNavigator adminFarmDetailsTabNavigator)
    {
        _adminFarmDetailsTabNavigator = adminFarmDetailsTabNavigator;

        _clientDeviceUser = clientDeviceUser;
        _serverConnection = serverConnection;

        LinkToConsultantGroupViewModel = linkToConsultantGroupViewModel;

        HeaderText = "Grower";
    }

    /// <summary>
    /// The grower ID is stored as the company ID that later refreshes query.
    /// </summary>
    public void SetApp(CropRecordsApp app, Guid growerID)
    {
        App = app;

        _companyID = growerID;
    }

    /// <summary>
    /// Reloads the whole company rather than one farm; only the matching farm is reapplied.
    /// </summary>
    private void RefreshData()
    {
        this.GetFarmCompany(_companyID);
    }

    /// <summary>
    /// Get the company details async. The results will be updated with the TaskScheduler back on 
    /// the calling thread.
    /// </summary>
    /// <param name="companyID"></param>
    private void GetFarmCompany(Guid companyID)
    {
        // Captured by both lambdas. The continuation reads it once the server task has finished.
        FarmManagementGetFarmCompanyResultDTO? result = null;

        // Get the company
        var task = Task.Run(async () =>
        {
            result = await FarmManagementGetFarmCompanyRequest.FarmManagementGetFarmCompany(_serverConnection, companyID);
        }).ContinueWith((t) =>
        {
            if (result == null)
                return;

            if (result.Errors)
                return;

            // If the farm is no longer in the company's list, the current data is left as it is.
            ServerSync_FarmManagement_GetFarmCompany_Farm_V1? farm = result.FarmList.FirstOrDefault(f => f.FarmID == _farmID);
            if (farm == null)
                return;

            this.SetData(farm);

        }, TaskScheduler.FromCurrentSynchronizationContext());
    }

    public void SetData(ServerSync_FarmManagement_GetFarmCompany_Farm_V1 data)
    {
        // Clearing first stops repeated calls, such as after each refresh, from duplicating
        // consultant groups.
        ViewModelBase_Manager.ClearBindingList<AdminFarmManagement_Grower_Farm_ConsultantGroup_ViewModel>(ConsultantGroups);

        // The fields are written directly, so only HeaderText is set through a property here.
        _farmName = data.FarmName;
        this.HeaderText = _farmName;

        _farmID = data.FarmID;
        _location = data.Location;

        // One child view model per consultant group, in the order the server sent them.
        foreach (var consultantGroup in data.ConsultantGroups)
        {
            AdminFarmManagement_Grower_Farm_ConsultantGroup_ViewModel addedConsultantGroup = new AdminFarmManagement_Grower_Farm_ConsultantGroup_ViewModel();
            addedConsultantGroup.SetData(consultantGroup);
            ConsultantGroups.Add(addedConsultantGroup);
        }
    }

    public Guid FarmID
    {
        get
        {
            return _farmID;
        }
        set
        {
            _farmID = value;
            OnPropertyChanged("FarmID");
        }
    }

    public string FarmName
    {
        get
        {
            return _farmName;
        }
        set
        {
            _farmName = value;
            OnPropertyChanged("FarmName");
        }
    }

    public string Location
    {
        get
        {
            return _location;
        }
        set
        {
            _location = value;
            OnPropertyChanged("Location");
        }
    }

    public bool ShowLinkPopup
    {
        get
        {
            return _showLinkPopup;
        }
        set
        {
            _showLinkPopup = value;
            OnPropertyChanged("ShowLinkPopup");
        }
    }

    public BindingList<AdminFarmManagement_Grower_Farm_ConsultantGroup_ViewModel> ConsultantGroups { get; set; } = new BindingList<AdminFarmManagement_Grower_Farm_ConsultantGroup_ViewModel>();

    public AdminFarmManagement_Grower_Farm_LinkToConsultantGroup_ViewModel LinkToConsultantGroupViewModel { get; set; }

    /// <summary>
    /// Each read of the property builds a new command object.
    /// </summary>
    public ICommand LinkToConsultantGroupCommand
    {
        get
        {
            return new DelegateCommand(async () => 
            {
                // The popup view model gets this farm's ID before the popup is shown.
                this.LinkToConsultantGroupViewModel.SetApp(App, this._farmID);

                ShowLinkPopup = true;
            });
        }
    }

    public ICommand CloseLinkPopupCommand
    {
        get
        {
            return new DelegateCommand(async () => 
            {
                ShowLinkPopup = false;
            });
        }
    }

    public ICommand LinkToConsultantGroupOKCommand
    {
        get
        {
            return new DelegateCommand(async () => 
            {
                // The company chosen in the popup; it is sent as the consultant group to grant
                // access to.
                Guid companyID = this.LinkToConsultantGroupViewModel.CompanyID;

                FarmManagementGrantAccessToConsultantGroupResultDTO? result = null;
                await Task.Run(async () =>
                {
                    result = await FarmManagementGrantAccessToConsultantGroupRequest.FarmManagementGrantAccessToConsultantGroup(_serverConnection, companyID, _farmID);
                }).ContinueWith((t) =>
                {
                    if (result == null)
                        return;

                    if (result.Errors)
                        return;

                    // On a null result, an error or no success, the popup stays open and nothing
                    // is reloaded.
                    if (!result.Success)
                        return;

                    ShowLinkPopup = false;

                    // Reloads so the newly linked consultant group appears in ConsultantGroups.
                    this.RefreshData();
                }, TaskScheduler.FromCurrentSynchronizationContext());
            });
        }
    }

    public ICommand FarmDetailsCommand
    {
        get
        {
            return new DelegateCommand(async () =>
            {
                // Opens the details tab keyed by the farm ID, with the farm name passed along.
                _adminFarmDetailsTabNavigator.DisplayAdminFarmDetails(TabbedView, this._farmID, this._farmName);
            });
        }
    }

    public override void Dispose()
    {
        // Disposes the popup view model and empties the list before the base class is disposed.
        LinkToConsultantGroupViewModel.Dispose();

        ViewModelBase_Manager.ClearBindingList<AdminFarmManagement_Grower_Farm_ConsultantGroup_ViewModel>(ConsultantGroups);
        base.Dispose();
    }
}

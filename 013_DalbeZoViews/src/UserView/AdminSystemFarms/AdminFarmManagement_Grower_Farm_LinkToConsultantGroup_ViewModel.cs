/*
 * Drives linking a farm to a consultant group. SetApp records the farm ID and starts a background
 * request for that farm's consultant groups. On the UI context, the results fill two bound lists,
 * ConsultantGroups and OtherConsultantGroups, with item view models. Picking an item through
 * ChooseConsultantGroupCommand copies its name and company ID into ConsultantGroupName and
 * CompanyID, where the view reads the chosen group. Dispose empties both lists.
 */
using CropRecordsClientDB;
using CropRecordsPCL;
using CropRecordsPCL.ServerConnection;
using CropRecordsPCL.Sync;
using CropRecordsWPF;
using System;
using System.ComponentModel;
using System.Threading.Tasks;


namespace DalbeZo.Views.UserView.AdminSystemFarms;
[SRDITransient]
public class AdminFarmManagement_Grower_Farm_LinkToConsultantGroup_ViewModel : ViewModelBase
{
    MELLAREXServerConnection _serverConnection;
    ClientDeviceUser _clientDeviceUser;

    private Guid _farmID = Guid.Empty;

    public Guid FarmID
    {
        get { return _farmID; }
        set
        {
            _farmID = value;
            OnPropertyChanged("FarmID");
        }
    }

    private string _farmName = "";

    public string FarmName
    {
        get { return _farmName; }
        set
        {
            _farmName = value;
            OnPropertyChanged("FarmName");
        }
    }

    /// <summary>
    /// Both lists are rebuilt wholesale by each load rather than updated in place.
    /// </summary>
    public BindingList<AdminFarmManagement_Grower_Farm_LinkToConsultantGroup_ConsultantGroup_ViewModel> ConsultantGroups { get; set; } = new BindingList<AdminFarmManagement_Grower_Farm_LinkToConsultantGroup_ConsultantGroup_ViewModel>();
    public BindingList<AdminFarmManagement_Grower_Farm_LinkToConsultantGroup_ConsultantGroup_ViewModel> OtherConsultantGroups { get; set; } = new BindingList<AdminFarmManagement_Grower_Farm_LinkToConsultantGroup_ConsultantGroup_ViewModel>();

    private string _consultantGroupName = "";

    public string ConsultantGroupName
    {
        get { return _consultantGroupName; }
        set
        {
            _consultantGroupName = value;
            OnPropertyChanged("ConsultantGroupName");
        }
    }

    private Guid _companyID;

    public Guid CompanyID
    {
        get { return _companyID; }
        set
        {
            _companyID = value;
            OnPropertyChanged("CompanyID");
        }
    }

    public AdminFarmManagement_Grower_Farm_LinkToConsultantGroup_ViewModel(ClientDeviceUser clientDeviceUser, MELLAREXServerConnection serverConnection)
    {
        _clientDeviceUser = clientDeviceUser;
        _serverConnection = serverConnection;
    }

    public void SetApp(CropRecordsApp app, Guid farmID)
    {
        this.App = app;
        
        // Set through the field, so FarmID raises no change event here.
        this._farmID = farmID;
        // Returns before the lists are filled; they change later, when the request completes.
        GetFarmConsultantGroups(farmID);
    }

    /// <summary>
    /// Must run on a thread with a synchronization context, such as the UI thread, because
    /// TaskScheduler.FromCurrentSynchronizationContext throws otherwise.
    /// </summary>
    private void GetFarmConsultantGroups(Guid farmID)
    {
        FarmManagementGetConsultantGroupsResultDTO? result = null;

        Task.Run(async () =>
        {
            result = await FarmManagementGetConsultantGroupsRequest.FarmManagementGetConsultantGroups(_serverConnection, farmID);
        }).ContinueWith(t =>
        {
            // A thrown request leaves result null, and a result flagged with errors is skipped
            // too; in both cases both lists keep what they held before.
            if (result != null)
            {
                if (!result.Errors)
                {
                    // Emptying first means a repeat load replaces the rows instead of appending
                    // duplicates.
                    ViewModelBase_Manager.ClearBindingList<AdminFarmManagement_Grower_Farm_LinkToConsultantGroup_ConsultantGroup_ViewModel>(ConsultantGroups);
                    foreach (var consultantGroup in result.ConsultantGroups)
                    {
                        AdminFarmManagement_Grower_Farm_LinkToConsultantGroup_ConsultantGroup_ViewModel cgVM = new AdminFarmManagement_Grower_Farm_LinkToConsultantGroup_ConsultantGroup_ViewModel();
                        // Each item is filled before Add because SetData raises no change events;
                        // a row added empty would not update on screen.
                        cgVM.SetApp(App, _clientDeviceUser);
                        cgVM.SetData(consultantGroup);

                        ConsultantGroups.Add(cgVM);
                    }

                    ViewModelBase_Manager.ClearBindingList<AdminFarmManagement_Grower_Farm_LinkToConsultantGroup_ConsultantGroup_ViewModel>(OtherConsultantGroups);
                    foreach (var consultantGroup in result.OtherConsultantGroups)
                    {
                        AdminFarmManagement_Grower_Farm_LinkToConsultantGroup_ConsultantGroup_ViewModel cgVM = new AdminFarmManagement_Grower_Farm_LinkToConsultantGroup_ConsultantGroup_ViewModel();
                        cgVM.SetApp(App, _clientDeviceUser);
                        cgVM.SetData(consultantGroup);

                        OtherConsultantGroups.Add(cgVM);
                    }
                }
            }

        }, TaskScheduler.FromCurrentSynchronizationContext());
    }

    private RelayCommand<ViewModelBaseWPF>? chooseConsultantGroupCommand;
    public RelayCommand<ViewModelBaseWPF> ChooseConsultantGroupCommand
    {
        // Created on first read and reused, so bindings always get the same command.
        get { return chooseConsultantGroupCommand ?? (chooseConsultantGroupCommand = new RelayCommand<ViewModelBaseWPF>(ChooseConsultantGroupAction)); }
    }

    /// <summary>
    /// There is no await inside, so the method completes synchronously.
    /// </summary>
    private async Task ChooseConsultantGroupAction(ViewModelBaseWPF consultantGroupViewModel)
    {
        // A null parameter, or an item of any other view model type, is ignored and leaves the
        // current choice unchanged.
        if (consultantGroupViewModel == null)
            return;

        if (consultantGroupViewModel is AdminFarmManagement_Grower_Farm_LinkToConsultantGroup_ConsultantGroup_ViewModel)
        {
            var consultantGroup = (AdminFarmManagement_Grower_Farm_LinkToConsultantGroup_ConsultantGroup_ViewModel)consultantGroupViewModel;

            // These go through the setters, so the view is notified of the new choice.
            this.ConsultantGroupName = consultantGroup.ConsultantGroupName;
            this.CompanyID = consultantGroup.CompanyID;
        }
    }

    public override void Dispose()
    {
        // Both lists are cleared before the base disposal runs.
        ViewModelBase_Manager.ClearBindingList<AdminFarmManagement_Grower_Farm_LinkToConsultantGroup_ConsultantGroup_ViewModel>(ConsultantGroups);
        ViewModelBase_Manager.ClearBindingList<AdminFarmManagement_Grower_Farm_LinkToConsultantGroup_ConsultantGroup_ViewModel>(OtherConsultantGroups);

        base.Dispose();
    }


}

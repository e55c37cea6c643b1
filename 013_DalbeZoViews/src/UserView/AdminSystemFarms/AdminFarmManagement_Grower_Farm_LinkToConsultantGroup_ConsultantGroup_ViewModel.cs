/*
 * List item for a consultant group offered when linking a farm. The link view model in this folder
 * creates one per server record, calls SetApp and then SetData. On selection it copies this item's
 * name and company ID.
 */
using CropRecordsClientDB;
using CropRecordsPCL.ServerConnection;
using CropRecordsPCL.Sync;
using CropRecordsWPF;
using System;


namespace DalbeZo.Views.UserView.AdminSystemFarms;
public class AdminFarmManagement_Grower_Farm_LinkToConsultantGroup_ConsultantGroup_ViewModel : ViewModelBase
{
    ClientDeviceUser _clientDeviceUser;

    private Guid _CompanyID = Guid.Empty;

    public Guid CompanyID
    {
        get { return _CompanyID; }
        set
        {
            _CompanyID = value;
            RaisePropertyChanged("CompanyID");
        }
    }
    private string _ConsultantGroupName = "";
    public string ConsultantGroupName
    {
        get { return _ConsultantGroupName; }
        set
        {
            _ConsultantGroupName = value;
            RaisePropertyChanged("ConsultantGroupName");
        }
    }


    public AdminFarmManagement_Grower_Farm_LinkToConsultantGroup_ConsultantGroup_ViewModel()
    {

    }



    public void SetApp(CropRecordsApp app, ClientDeviceUser clientDeviceUser)
    {
        App = app;
        _clientDeviceUser = clientDeviceUser;

    }

    /// <summary>
    /// Assigns the backing fields directly without raising change events, which is why the parent
    /// fills each item before adding it to a bound list.
    /// </summary>
    public void SetData(ServerSync_FarmManagement_GetConsultantGroups_ConsultantGroup_V1 consultantGroup)
    {
        _ConsultantGroupName = consultantGroup.ConsultantGroupName;
        _CompanyID = consultantGroup.CompanyID;
    }
}

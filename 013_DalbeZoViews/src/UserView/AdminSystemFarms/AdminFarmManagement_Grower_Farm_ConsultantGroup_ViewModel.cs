/*
 * Holds one consultant group's name and company ID for display under a farm. SetApp stores the app
 * and device user, and SetData then fills the values from a server sync record.
 */
using CropRecordsClientDB;
using CropRecordsPCL.ServerConnection;
using CropRecordsPCL.Sync;
using CropRecordsWPF;
using System;


namespace DalbeZo.Views.UserView.AdminSystemFarms;

public class AdminFarmManagement_Grower_Farm_ConsultantGroup_ViewModel : ViewModelBase
    {
        ClientDeviceUser cdu;


        private Guid _CompanyID = Guid.Empty;

        public Guid CompanyID
        {
            get { return _CompanyID; }
            set { _CompanyID = value;
            OnPropertyChanged("CompanyID");}
        }
        private string _ConsultantGroupName = "";
public string ConsultantGroupName
{
    get { return _ConsultantGroupName; }
    set { _ConsultantGroupName = value;
    OnPropertyChanged("ConsultantGroupName");}
}


public AdminFarmManagement_Grower_Farm_ConsultantGroup_ViewModel()
        {

        }



    public void SetApp(CropRecordsApp app, ClientDeviceUser clientDeviceUser)
        {
            this.App = app;
            cdu = clientDeviceUser;

        }

        /// <summary>
        /// Writes the backing fields directly, so no change notifications are raised; call it
        /// before the view model is bound or the view will not refresh.
        /// </summary>
        public void SetData(ServerSync_FarmManagement_GetFarmCompany_Farm_ConsultantGroup_V1 consultantGroup)
        {
            this._ConsultantGroupName = consultantGroup.ConsultantGroupName;
            this._CompanyID = consultantGroup.CompanyID;
        }
    }

/*
 * Holds one consultant group row for the acres view: the group's company ID and a display name the
 * rows can be sorted by.
 */
using System;
using CropRecordsClientDB;
using CropRecordsPCL.ServerConnection;
using CropRecordsWPF;
using CropRecordsPCL;

namespace DalbeZo.Views.UserView.AdminConsultantGroups
{
    [SRDITransient]
    public class AdminConsultantGroupsAcres_ConsultantGroup_ViewModel : ViewModelBase, IComparable<AdminConsultantGroupsAcres_ConsultantGroup_ViewModel>
    {
        /// <summary>
        /// Guid.Empty until SetApp assigns the group's ID.
        /// </summary>
        public Guid CompanyID = Guid.Empty;

        ClientDeviceUser _clientDeviceUser;

        public AdminConsultantGroupsAcres_ConsultantGroup_ViewModel()
        {
            
        }

        private string _consultantGroupName = "";
        public string ConsultantGroupName
        {
            get { return this._consultantGroupName; }
            set
            {
                _consultantGroupName = value;
                this.RaisePropertyChanged("ConsultantGroupName");
            }
        }

        /// <summary>
        /// Writes the name to the backing field and raises the change by hand, which has the same
        /// effect as the setter.
        /// </summary>
        public void SetApp(CropRecordsApp app, ClientDeviceUser clientDeviceUser, Guid companyID, string companyName)
        {
            this.App = app;
            this._clientDeviceUser = clientDeviceUser;
            this.CompanyID = companyID;
            this._consultantGroupName = companyName;
            this.RaisePropertyChanged("ConsultantGroupName");
        }

        /// <summary>
        /// Orders rows by group name using culture-aware string comparison, so "Alpha" sorts before
        /// "Beta".
        /// </summary>
        public int CompareTo(AdminConsultantGroupsAcres_ConsultantGroup_ViewModel other)
        {
            int c = this.ConsultantGroupName.CompareTo(other.ConsultantGroupName);
            return c;
        }
    }

}

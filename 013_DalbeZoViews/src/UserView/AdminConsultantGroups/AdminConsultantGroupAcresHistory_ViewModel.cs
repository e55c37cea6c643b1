/*
 * Backs the acres history screen for one consultant group, exposing the group's name and a header.
 * SetApp stores the app and the name, sets the header and then calls LoadData.
 */
using System;
using CropRecordsClientDB;
using CropRecordsPCL.ServerConnection;
using CropRecordsPCL.Sync;
using CropRecordsWPF;
using MessageBox = System.Windows.MessageBox;
using Microsoft.Extensions.DependencyInjection;
using CropRecordsPCL;

namespace DalbeZo.Views.UserView.AdminConsultantGroups
{
    [SRDITransient]
    public class AdminConsultantGroupAcresHistory_ViewModel: ViewModelBase
    {
        string _consultantGroupName = "";

        public override Type WPFViewType()
        {
            return typeof(AdminConsultantGroupAcresHistory_View);
        }

        public string ConsultantGroupName
        {
            get { return this._consultantGroupName; }
            set
            {
                this._consultantGroupName = value;
                this.RaisePropertyChanged("ConsultantGroupName");
            }
        }

        public AdminConsultantGroupAcresHistory_ViewModel()
        {

        }

        public void SetApp(CropRecordsApp app, Guid companyID, string companyName)
        {
            App = app;
            // Writes the field and raises the notice directly, which has the same effect as going
            // through the ConsultantGroupName setter.
            _consultantGroupName = companyName;
            this.RaisePropertyChanged("ConsultantGroupName");


            this.HeaderText = "Acres History";

            this.LoadData();
        }

        public void LoadData()
        {

        }
    }
}

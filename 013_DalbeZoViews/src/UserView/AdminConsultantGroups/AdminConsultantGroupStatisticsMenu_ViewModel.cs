/*
 * Backs a statistics menu for one consultant group and opens that group's acres history tab on
 * request. SetApp stores the app, the company ID and the company name, shows the name and sets the
 * header; the command later reuses the stored ID and name.
 */
using System;
using CropRecordsPCL;
using System.Windows.Input;
using System.Windows;
using CropRecordsClientDB;
using CropRecordsPCL.ServerConnection;
using CropRecordsWPF;
namespace DalbeZo.Views.UserView.AdminConsultantGroups
{
    [SRDITransient]
    public class AdminConsultantGroupStatisticsMenu_ViewModel : ViewModelBase
    {
        private string consultantGroupName = "";
        /// <summary>
        /// Stays Guid.Empty, and the name stays empty, until SetApp runs; before that, these empty
        /// values are what the command would pass.
        /// </summary>
        private Guid companyID = Guid.Empty;
        private string companyName = "";

        private readonly MainWPF.TabbedView.AdminConsultantGroupAcresHistory_View_TabNavigator _adminConsultantGroupAcresHistoryTabNavigator;
        ClientDeviceUser cdu;
        private ICommand viewAcresHistoryCommand;

        public override Type WPFViewType()
        {
            return typeof(AdminConsultantGroupStatisticsMenu_View);
        }

        public string ConsultantGroupName
        {
            get { return consultantGroupName; }
            set { consultantGroupName = value; OnPropertyChanged("ConsultantGroupName"); }
        }


        public AdminConsultantGroupStatisticsMenu_ViewModel(
            MainWPF.TabbedView.AdminConsultantGroupAcresHistory_View_TabNavigator adminConsultantGroupAcresHistoryTabNavigator, ClientDeviceUser clientDeviceUser)
        {
            _adminConsultantGroupAcresHistoryTabNavigator = adminConsultantGroupAcresHistoryTabNavigator;
            cdu = clientDeviceUser;
        }

        public void SetApp(CropRecordsApp app, Guid companyID, string companyName)
        {
            this.App = app;

            this.companyID = companyID;
            this.companyName = companyName;

            this.consultantGroupName = companyName;
            this.RaisePropertyChanged("ConsultantGroupName");


            this.HeaderText = "Consultant Group Statistics";
        }

        public ICommand ViewAcresHistoryCommand
        {
            // Created on first read and then cached in the field.
            get { return viewAcresHistoryCommand ?? (viewAcresHistoryCommand = new DelegateCommand(ViewAcresHistoryAction)); }
        }

        private void ViewAcresHistoryAction()
        {
            // Does nothing when no TabbedView is set; otherwise the navigator opens the history
            // tab for the stored company.
            if (TabbedView != null)
                _adminConsultantGroupAcresHistoryTabNavigator.Display_AdminConsultantGroupAcresHistory_View(this.TabbedView, companyID, companyName);
        }
    }
}

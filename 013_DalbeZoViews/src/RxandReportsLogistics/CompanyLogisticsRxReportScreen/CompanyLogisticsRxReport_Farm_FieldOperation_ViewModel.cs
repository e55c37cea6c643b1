/*
 * Carries one field operation name for display and names its view through WPFViewType. SetApp
 * stores the app and name and raises the change.
 */
using CropRecordsClientDB;
using DalbeZo.Views.RxandReportsLogistics.CompanyLogisticsRxReportScreen;
using CropRecordsWPF;
using System;

namespace DalbeZo.Views.RxandReportsLogistics.CompanyLogisticsRxReportScreen
{
    public class CompanyLogisticsRxReport_Farm_FieldOperation_ViewModel : ViewModelBase
    {
        public override Type WPFViewType()
        {
            return typeof(CompanyLogisticsRxReport_Farm_FieldOperation_View);
        }

        private string _fieldOperationName = "";
        public string FieldOperationName { get { return _fieldOperationName; } }

        public void SetApp(CropRecordsApp app, Company company, ClientDeviceUser clientDeviceUser, string fieldOperationName)
        {
            App = app; 
            // The change is raised after storing, so a view already bound to the row shows the new
            // name.
            _fieldOperationName = fieldOperationName;
            RaisePropertyChanged("FieldOperationName");
        }
    }
}

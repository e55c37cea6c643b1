/*
 * Holds the display text for one field work order row in the builder logistics list, and raises
 * change notifications so the bound row view updates. The parent list view model creates an
 * instance with the parameterless constructor, then calls SetApp once with a server work order,
 * which copies five text values into the properties.
 */
using CropRecordsClientDB;
using CropRecordsPCL.Sync;
using System;

namespace DalbeZo.Views.SWATMaps.AdminSwatMapsBuilderLogistics
{
    public class AdminSwatMapsBuilderLogistics_Row_ViewModel : ViewModelBase
    {
        ClientDeviceUser clientDeviceUser;

        public AdminSwatMapsBuilderLogistics_Row_ViewModel() { }

        private string companyName = "";
        public string CompanyName
        {
            get { return companyName; }
            set { companyName = value;
                RaisePropertyChanged("CompanyName"); }
        }

        private string farmName = "";
        public string FarmName
        {
            get { return farmName; }
            set { farmName = value;
                RaisePropertyChanged("FarmName"); }
        }
        private string fieldName = "";
        public string FieldName
        {
            get { return fieldName; }
            set { fieldName = value;
                RaisePropertyChanged("FieldName"); }
        }

        private string country = "";
        public string Country
        {
            get { return country; }
            set { country = value;
                RaisePropertyChanged("Country"); }
        }

        private string state = "";
        public string State
        {
            get { return state; }
            set { state = value;
                RaisePropertyChanged("State"); }
        }

        public override Type WPFViewType() => typeof(AdminSwatMapsBuilderLogistics_Row_View);

        /// <summary>
        /// Must run before the row is shown, because the properties stay empty strings until then;
        /// each assignment below raises its own notification, so one call fires five of them.
        /// </summary>
        public void SetApp(CropRecordsApp app, ClientDeviceUser clientDeviceUser, ServerSync_GetAdminSwatMapsBuilderOverview_FieldWorkOrder_V1 fieldWorkOrder)
        {
            this.App = app;
            this.clientDeviceUser = clientDeviceUser;

            CompanyName = fieldWorkOrder.CompanyName;
            FarmName = fieldWorkOrder.FarmName;
            FieldName = fieldWorkOrder.FieldName;
            Country = fieldWorkOrder.Country;
            State = fieldWorkOrder.State;
        }
    }
}

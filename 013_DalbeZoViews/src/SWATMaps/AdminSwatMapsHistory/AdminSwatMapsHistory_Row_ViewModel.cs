/*
 * Holds the display text for one swat maps generation history row, turning the server record's raw
 * timestamp and acre numbers into formatted strings. The parent history view model creates a row,
 * then calls SetApp once with a server record; each property is set there and raises its own
 * change notification.
 */
using CropRecordsClientDB;
using CropRecordsPCL.Sync;
using System;

namespace DalbeZo.Views.SWATMaps.AdminSwatMapsHistory
{
    public class AdminSwatMapsHistory_Row_ViewModel : ViewModelBase
    {
        ClientDeviceUser clientDeviceUser;

        public AdminSwatMapsHistory_Row_ViewModel() { }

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

        private string dateCreated = "";
        public string DateCreated
        {
            get { return dateCreated; }
            set { dateCreated = value;
                RaisePropertyChanged("DateCreated"); }
        }

        private string description = "";
        public string Description
        {
            get { return description; }
            set { description = value;
                RaisePropertyChanged("Description"); }
        }

        private string acresGPS = "";
        public string AcresGPS
        {
            get { return acresGPS; }
            set { acresGPS = value;
                RaisePropertyChanged("AcresGPS"); }
        }

        private string billingAcres = "";
        public string BillingAcres
        {
            get { return billingAcres; }
            set { billingAcres = value;
                RaisePropertyChanged("BillingAcres"); }
        }
        private string demoAcres = "";
        public string DemoAcres
        {
            get { return demoAcres; }
            set { demoAcres = value;
                RaisePropertyChanged("DemoAcres"); }
        }

        public override Type WPFViewType() => typeof(AdminSwatMapsHistory_Row_View);

        public void SetApp(CropRecordsApp app, ClientDeviceUser clientDeviceUser ,ServerSync_GetSwatMapsGenerationHistories_Row_V1 history_v1)
        {
            this.App = app;
            this.clientDeviceUser = clientDeviceUser;

            CompanyName = history_v1.CreatedByCompanyName;
            FarmName = history_v1.FarmName;
            FieldName = history_v1.FieldName;
            // CreatedTimeStamp is read as a count of 100-nanosecond ticks in UTC. It is then
            // converted to the machine's local time zone before formatting.
            var dt = new DateTime(history_v1.CreatedTimeStamp, DateTimeKind.Utc);
            dt = dt.ToLocalTime();
            // The pattern gives an abbreviated month name, the day without a leading zero, the
            // year, and a 12-hour clock with minutes and an AM/PM designator, all in the current
            // culture.
            DateCreated = dt.ToString("MMM d, yyyy h:mm tt");
            Description = history_v1.Description;
            // The 0.### pattern keeps at most three decimals, rounding and dropping trailing
            // zeros: 12.34567 becomes 12.346, 40.0 becomes 40 and 0.5 stays 0.5. The decimal
            // separator comes from the current culture.
            AcresGPS = history_v1.AcresGPS.ToString("0.###");
            BillingAcres = history_v1.BillingAcres.ToString("0.###");
            DemoAcres = history_v1.DemoAcres.ToString("0.###");
        }
    }
}

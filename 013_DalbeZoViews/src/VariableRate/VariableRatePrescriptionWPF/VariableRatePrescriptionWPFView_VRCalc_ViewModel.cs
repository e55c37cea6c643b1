/*
 * Holds one VRCalc with the app and device user it belongs to, and precomputes its creation time
 * as display text. Until SetApp runs, VRCalc is null and DateCreated is empty.
 */
using CropRecordsPCL.Models;
using System;
using System.Windows.Media.Media3D;
using CropRecordsWPF;
using CropRecordsClientDB;

namespace DalbeZo.Views.VariableRate.VariableRatePrescriptionWPF
{
    public class VariableRatePrescriptionWPFView_VRCalc_ViewModel : ViewModelBase
    {
        VRCalc vrCalc;
        ClientDeviceUser clientDeviceUser;

        public VariableRatePrescriptionWPFView_VRCalc_ViewModel() : base()
        {
        }

        public VRCalc VRCalc => vrCalc;

        private string dateCreated = "";
        public string DateCreated
        {
            get { return dateCreated; }
            set { dateCreated = value; }
        }

        public void SetApp(
            CropRecordsApp app,
            ClientDeviceUser clientDeviceUser,
            VRCalc vrCalc)
        {
            base.App = app;
            this.clientDeviceUser = clientDeviceUser;
            this.vrCalc = vrCalc;
            // Ticks are read as UTC and converted to this machine's local time, then formatted as
            // short month, day, year and 12-hour time; a null vrCalc throws here.
            this.dateCreated = new DateTime(vrCalc.DateCreatedTicks, DateTimeKind.Utc).ToLocalTime().ToString("MMM d, yyyy h:mm tt");
        }

        public override void Dispose()
        {
            base.Dispose();
        }
    }
}

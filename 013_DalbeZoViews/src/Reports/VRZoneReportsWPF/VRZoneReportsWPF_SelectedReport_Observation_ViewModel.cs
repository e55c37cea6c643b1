/*
 * View model for one observation line within the selected VR zone report. SetVRZoneReportDetail
 * fills the display properties from a report-observation link. It also loads the linked
 * VRZoneObservation through the report's DBInfo, only to show its date. ID exposes the link's own
 * ID, which is the ID the parent pane matches when it removes rows on Destroy events. The delete
 * command only deletes the link record after confirmation; it leaves the parent's row list alone.
 */
using System;
using CropRecordsClientDB;
using CropRecordsPCL.Helper;
using CropRecordsWPF;

namespace DalbeZo.Views.Reports.VRZoneReportsWPF
{
    public class VRZoneReportsWPF_SelectedReport_Observation_ViewModel : ViewModelBase
    {
        private VRZoneReport vrzonereport;
        private Farm_Desktop farm1;
        private VRZoneReportObservation vrzonereportobservation;

        /// <summary>
        /// ID of the link record, not of the observation. It has no setter and sends no change
        /// notification; only SetVRZoneReportDetail assigns it.
        /// </summary>
        private Guid vrZoneReportObservationID;
        public override Guid ID
        {
            get { return vrZoneReportObservationID; }
        }

        private Guid vrZoneObservationID;
        public Guid VRZoneObservationID
        {
            get { return vrZoneObservationID; }
            set
            {
                vrZoneObservationID = value;
                base.OnPropertyChanged("VRZoneObservationID");
            }
        }

        private string fieldName;
        public string FieldName
        {
            get { return fieldName; }
            set
            {
                fieldName = value;
                base.OnPropertyChanged("FieldName");
            }
        }

        private string vrZoneCropName;
        public string VRZoneCropName
        {
            get { return vrZoneCropName; }
            set
            {
                vrZoneCropName = value;
                base.OnPropertyChanged("VRZoneCropName");
            }
        }

        private string vrZoneObservationDate;
        public string VRZoneObservationDate
        {
            get { return vrZoneObservationDate; }
            set
            {
                vrZoneObservationDate = value;
                base.OnPropertyChanged("VRZoneObservationDate");
            }
        }

        public VRZoneReportsWPF_SelectedReport_Observation_ViewModel()
        {

        }

        public void SetVRZoneReportDetail(VRZoneReport vrzonereport, Farm_Desktop farm1, VRZoneReportObservation vrzonereportobservation)
        {
            this.vrzonereport = vrzonereport;
            this.farm1 = farm1;
            this.vrzonereportobservation = vrzonereportobservation;

            VRZoneObservationID = vrzonereportobservation.VRZoneObservationID;
            vrZoneReportObservationID = vrzonereportobservation.VRZoneReportObservationID;
            FieldName = vrzonereportobservation.Field.FieldName;
            // Field and CropPlanting are read through the link without null checks, so the link
            // must have both.
            VRZoneCropName = vrzonereportobservation.CropPlanting.CropsAndVarietiesPlantedString();

            // Each row makes its own observation load here, just to get its date ticks.
            var vrZoneObservation = new VRZoneObservation(vrzonereport.DBInfo, vrzonereportobservation.VRZoneObservationID);
            var ticks = vrZoneObservation.ObservationDateTicks;
            DateTime dt = new DateTime(ticks);
            // The format has no comma and no weekday, so it differs from the report row's date
            // text.
            VRZoneObservationDate = dt.ToString("MMM dd yyyy");
        }

        #region Commands
        public System.Windows.Input.ICommand DeleteVRZoneObsPressed
        {
            get
            {
                // Asks for confirmation and then deletes only the link. This row stays in the
                // parent list until the parent handles a Destroy event for the link's ID.
                return new DelegateCommand(async delegate
                {
                    if (System.Windows.MessageBox.Show("Are you sure you want to delete!!!", "Confirmation", System.Windows.MessageBoxButton.YesNo) == System.Windows.MessageBoxResult.Yes)
                    {
                        vrzonereportobservation.Delete();
                    }
                });
            }
        }
        #endregion
    }
}

/*
 * Backs one row in a list of a 3D map report's fields. It holds the report and field records,
 * copies the field's ID, and takes the field name, planted crops and creation date shown in the
 * row from the Map3D record the field points to. SetSwatMap3DReportDetail must run before Reload
 * or the delete command, since both use the records it stores. Reload refreshes the field record
 * and then repeats the same lookup. Deleting asks for confirmation and removes the field record
 * only on Yes.
 */
using System;
using System.Windows;
using System.Windows.Input;
using CropRecordsClientDB;
using CropRecordsWPF;

namespace DalbeZo.Views.Reports.SwatMap3DReportEditor.SwatMap3DReportMainView
{
    public class SwatMap3DReportFieldRow_ViewModel : ViewModelBase
    {
        CropRecordsClientDB.Map3DReport map3DReport;
        CropRecordsClientDB.Farm_Desktop farm1;
        CropRecordsClientDB.Map3DReportField swatMap3Dreportfield;

        /// <summary>
        /// Stays Guid.Empty until SetSwatMap3DReportDetail copies the field's ID; nothing else
        /// writes this private field.
        /// </summary>
        private Guid map3DReportFieldID = Guid.Empty;

        public Guid Map3DReportFieldID => map3DReportFieldID;

        Guid map3DID;
        string fieldName;
        string cropName;
        string observationDate;

        public SwatMap3DReportFieldRow_ViewModel()
        {

        }

        public Guid Map3DID
        {
            get { return map3DID; }
            set
            {
                map3DID = value;
                OnPropertyChanged("Map3DID");
            }
        }

        public string FieldName
        {
            get { return fieldName; }
            set
            {
                fieldName = value;
                OnPropertyChanged("FieldName");
            }
        }

        public string CropName
        {
            get { return cropName; }
            set
            {
                cropName = value;
                OnPropertyChanged("CropName");
            }
        }

        public string ObservationDate
        {
            get { return observationDate; }
            set
            {
                observationDate = value;
                OnPropertyChanged("ObservationDate");
            }
        }

        public void SetSwatMap3DReportDetail(Map3DReport map3DReport, Farm_Desktop farm1, Map3DReportField swatMap3Dreportfield)
        {
            this.map3DReport = map3DReport;
            this.swatMap3Dreportfield = swatMap3Dreportfield;

            this.map3DReportFieldID = swatMap3Dreportfield.Map3DReportFieldID;
            Map3DID = swatMap3Dreportfield.Map3DID;

            // The Map3D is loaded through the report's DBInfo by the field's Map3DID, and every
            // display string in the row comes from it.
            Map3D map3D = new Map3D(map3DReport.DBInfo, swatMap3Dreportfield.Map3DID);
            FieldName = map3D.Field.FieldName;
            CropName = map3D.CropPlanting.CropsAndVarietiesPlantedString();
            // DateCreatedTicks is read as UTC and converted to local time, so the weekday and date
            // shown follow the machine's time zone.
            ObservationDate = new DateTime(map3D.DateCreatedTicks, DateTimeKind.Utc).ToLocalTime().ToString("ddd MMM dd, yyyy");
        }

        public void Reload()
        {
            // The stored field record is reloaded first so that the Map3DID used by the repeated
            // lookup is current.
            swatMap3Dreportfield.Reload();
            SetSwatMap3DReportDetail(map3DReport, farm1, swatMap3Dreportfield);
        }

        ICommand deleteMap3DObsPressed;
        public ICommand DeleteMap3DObsPressed
        {
            get
            {
                return deleteMap3DObsPressed
                       ?? (deleteMap3DObsPressed = new DelegateCommand(DeleteSwatMap3DObs));
            }
        }

        void DeleteSwatMap3DObs()
        {
            var result = MessageBox.Show("Are you sure you want to delete!!!", "Confirmation",
                     MessageBoxButton.YesNo);
            if (result == MessageBoxResult.Yes)
            {
                swatMap3Dreportfield.Delete();
            }
        }
    }
}

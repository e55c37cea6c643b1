/*
 * Holds one row of a report's observation list: the report-field link it stands for, plus display
 * text for the field, crops and date of the linked bay map. SetBayMapReportDetail must be called
 * before the delete command is used, because it stores the report field that the delete acts on
 * and builds the bay map that fills the display properties. Deleting does not touch the owning
 * list; the report view model drops this row when it receives the destroy event for this report
 * field.
 */
using System;
using System;
using System.Windows.Input;
using System.Windows;
using CropRecordsClientDB;
using CropRecordsWPF;

namespace DalbeZo.Views.Reports.BayMapReports
{
    public class BayMapObservationDataListViewModel : ViewModelBase
    {
        private BayMapReportField bayMapReportField;

        private Guid bayMapReportFieldID;
        public Guid BayMapReportFieldID
        {
            get { return bayMapReportFieldID; }
            set { bayMapReportFieldID = value; OnPropertyChanged("BayMapReportFieldID"); }
        }

        private Guid bayMapID;
        public Guid BayMapID
        {
            get { return bayMapID; }
            set { bayMapID = value; OnPropertyChanged("BayMapID"); }
        }


        private string fieldName;
        public string FieldName
        {
            get { return fieldName; }
            set { fieldName = value; OnPropertyChanged("FieldName"); }
        }

        private string cropName;
        public string CropName
        {
            get { return cropName; }
            set { cropName = value; OnPropertyChanged("CropName"); }
        }

        private string observationDate;
        public string ObservationDate
        {
            get { return observationDate; }
            set { observationDate = value; OnPropertyChanged("ObservationDate"); }
        }

        public void SetBayMapReportDetail(BayMapReport bayMapReport, Farm_Desktop farm1, BayMapReportField bayMapReportField)
        {
            // Kept for DeleteSwatMapObs; without it the delete command would have no record to
            // remove.
            this.bayMapReportField = bayMapReportField;
            BayMapReportFieldID = bayMapReportField.BayMapReportFieldID;
            BayMapID = bayMapReportField.BayMapID;
            // The bay map is built from the farm's database info and the map ID held by the report
            // field.
            BayMap bayMap = new BayMap(farm1.DBInfo, BayMapID);
            FieldName = bayMap.Field.FieldName;
            CropName = bayMap.CropPlanting.CropsAndVarietiesPlantedString();
            // Ticks are taken as stored, with no farm-local conversion, and shown as short
            // weekday, abbreviated month, two-digit day and four-digit year.
            DateTime obsDate = new DateTime(bayMap.DateCreatedTicks);
            ObservationDate = obsDate.ToString("ddd MMM dd, yyyy");
        }

        private ICommand deleteObsPressed;
        public ICommand DeleteObsPressed
        {
            get
            {
                // Created on the first read and reused for every later binding.
                return deleteObsPressed ?? (deleteObsPressed = new DelegateCommand(DeleteSwatMapObs));
            }
        }

        private void DeleteSwatMapObs()
        {
            var result = MessageBox.Show("Are you sure you want to delete!!!", "Confirmation", MessageBoxButton.YesNo);
            if (result == MessageBoxResult.Yes)
            {
                // Only the report field record is deleted; the owning list removes this row when
                // the matching destroy event arrives.
                bayMapReportField.Delete();
            }
        }

    }

}

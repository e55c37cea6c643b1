/*
 * Backs one row in the selected report's observation list, showing the field name, crop text and
 * creation date of one swat map attached to that report. The main view model creates the row and
 * calls SetSwatMapReportDetail, which stores the report, the report-field link and the parent,
 * then calls SetItem to load the swat map from the farm's database and fill the display
 * properties. The delete command acts only on the stored report-field link and leaves the parent's
 * list alone; rows leave that list when the parent's field Destroy handler matches their
 * SwatMapReportFieldID.
 */
using System;
using System.Windows;
using System.Windows.Input;
using CropRecordsClientDB;
using CropRecordsWPF;

namespace DalbeZo.Views.Reports.SwatMapReports.SwatMapReportMainViews
{
    public class SwatMapObservationDataListViewModel : ViewModelBase
    {
        CropRecordsClientDB.SwatMapReport swatMapReport;
        SwatMapReportField swatMapReportField;
        SwatMapReportMainView_ViewModel? parentswatMapReportMainViewModel;

        private Guid swatMapReportFieldID;
        private Guid swatMapID;
        private string fieldName;
        private string cropName;
        private string observationDate;

        public SwatMapObservationDataListViewModel()
        {

        }

        public Guid SwatMapReportFieldID
        {
            get
            {
                return swatMapReportFieldID;
            }

            set
            {
                swatMapReportFieldID = value;
                OnPropertyChanged("SwatMapReportFieldID");
            }
        }

        public Guid SwatMapID
        {
            get
            {
                return swatMapID;
            }

            set
            {
                swatMapID = value;
                OnPropertyChanged("SwatMapID");
            }
        }

        public string FieldName
        {
            get
            {
                return fieldName;
            }

            set
            {
                fieldName = value;
                OnPropertyChanged("FieldName");
            }
        }

        public string CropName
        {
            get
            {
                return cropName;
            }

            set
            {
                cropName = value;
                OnPropertyChanged("CropName");
            }
        }

        public string ObservationDate
        {
            get
            {
                return observationDate;
            }

            set
            {
                observationDate = value;
                OnPropertyChanged("ObservationDate");
            }
        }




        /// <summary>
        /// Must run before the row is bound or its delete command is used, because
        /// swatMapReportField is read directly here and later by DeleteSwatMapObs. SetItem receives
        /// the field's own SwatMapID, so SwatMapID ends up assigned twice with the same value.
        /// </summary>
        public void SetSwatMapReportDetail(CropRecordsClientDB.SwatMapReport swatMapReport, Farm_Desktop farm1, SwatMapReportField swatMapReportField, SwatMapReportMainView_ViewModel parentswatMapReportMainViewModel)
        {
            this.swatMapReport = swatMapReport;
            this.swatMapReportField = swatMapReportField;
            this.parentswatMapReportMainViewModel = parentswatMapReportMainViewModel;
            this.SwatMapReportFieldID = swatMapReportField.SwatMapReportFieldID;
            this.SwatMapID = swatMapReportField.SwatMapID;

            SetItem(farm1.DBInfo, swatMapReportField.SwatMapID);
        }


        public ICommand DeleteObsPressed => deleteObsPressed ??= new DelegateCommand(DeleteSwatMapObs);
        private ICommand? deleteObsPressed;

        private void DeleteSwatMapObs()
        {
            // Only a Yes answer reaches the delete; any other button leaves everything unchanged.
            if (MessageBox.Show("Are you sure you want to delete!!!", "Confirmation", MessageBoxButton.YesNo) == MessageBoxResult.Yes)
            {
                swatMapReportField.Delete();
            }
        }

        internal void SetItem(DBInfo dbinfo, Guid swatMapID)
        {
            SwatMapID = swatMapID;
            // Each row loads its own swat map by ID, so building a list of N rows makes N separate
            // loads.
            SwatMap swMap = new SwatMap(dbinfo, SwatMapID);
            FieldName = swMap.Field.FieldName;
            CropName = swMap.CropPlanting.CropsAndVarietiesPlantedString();

            var ticks = swMap.DateCreatedTicks;
            // The stored ticks become a DateTime with unspecified kind and are formatted as is,
            // with no local-time conversion. The format gives abbreviated day name, abbreviated
            // month name, two-digit day and four-digit year in the current culture.
            var dt = new DateTime(ticks);
            ObservationDate = dt.ToString("ddd MMM dd, yyyy");

        }
    }
}

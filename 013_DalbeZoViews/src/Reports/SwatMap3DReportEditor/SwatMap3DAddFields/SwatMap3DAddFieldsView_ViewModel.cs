/*
 * Lists 3D maps of a farm that fall in a chosen date range, so the user can tick some of them and
 * add them to a 3D map report. SetMap3DReport has to run first: it stores the farm and the report,
 * records the map IDs already on the report, and picks a default range of today. The radio-style
 * booleans and the date pickers set StartDate and EndDate, and most of them then call
 * LoadSwatMap3DObslistWithSelection. That method rebuilds Map3DReportFieldRows with either each
 * crop planting's most recent map or every map in the range, depending on
 * SwatMap3DMostRcnObsChecked. OkCommand saves a report field for each selected row and closes the
 * window, and CancelCommand closes it without saving.
 */
using CropRecordsClientDB;
using CropRecordsPCL.Helper;
using CropRecordsWPF;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Input;

namespace DalbeZo.Views.Reports.SwatMap3DReportEditor.SwatMap3DAddFields
{
    public class SwatMap3DAddFieldsView_ViewModel : ViewModelBase
    {

        #region - Public Methods 

        /// <summary>
        /// Must be called before any load or OK action, since farm1 and map3DReport stay unset
        /// until then. The constructor only creates the empty row list.
        /// </summary>
        public void SetMap3DReport(CropRecordsApp app, CropRecordsClientDB.Farm_Desktop farm,
            CropRecordsClientDB.Map3DReport map3DReport)
        {
            this.app = app;
            this.farm1 = farm;
            this.map3DReport = map3DReport;

            // These are the map IDs already on the report, kept without duplicates so rows can
            // show what is present. The list is filled before the loads below, which read it.
            foreach (Map3DReportField map3DReportRow in Map3DReport_Manager.GetMap3DReportFields(map3DReport))
            {
                if (!map3DIDsOnReport.Contains(map3DReportRow.Map3DID))
                {
                    map3DIDsOnReport.Add(map3DReportRow.Map3DID);
                }
            }

            // Going through the property runs the Today branch, which loads rows. The other three
            // options are cleared through their fields so that their setters do not run, and their
            // notifications are raised by hand instead.
            ButtonFieldTodayChecked = true;
            buttonFieldTodayYesterdayChecked = false;
            buttonFieldCheckedSinceDate = false;
            buttonFieldCheckedInDateRange = false;
            this.RaisePropertyChanged("ButtonFieldTodayYesterdayChecked");
            this.RaisePropertyChanged("ButtonFieldCheckedSinceDate");
            this.RaisePropertyChanged("ButtonFieldCheckedInDateRange");

            // Each of the three date setters below also reloads the rows. After the last one,
            // StartDate is the start of today and EndDate is the end of today, which matches the
            // Today option.
            DateTime selectedDay = DateTime.Now;
            this.SelectedSinceDate = CRDateTimeHelper.StartOfDay(selectedDay);
            this.SelectedFromDate = CRDateTimeHelper.StartOfDay(selectedDay);
            this.SelectedToDate = CRDateTimeHelper.EndOfDay(selectedDay);
            this.SelectedSinceDateEnable = false;
            this.SelectedFromDateEnable = false;
            this.SelectedToDateEnable = false;
        }
        /// <summary>
        /// Picks the loader by the most-recent flag. Both loaders read the StartDate and EndDate
        /// properties, which every caller sets before calling.
        /// </summary>
        public void LoadSwatMap3DObslistWithSelection(DateTime startDate, DateTime endDate)
        {
            if (this.SwatMap3DMostRcnObsChecked)
            {
                LoadSwatmap3DMostRecentObservationList(StartDate, EndDate);
            }
            else
            {
                LoadAllSwatMap3DObservationList(StartDate, EndDate);
            }
        }

        #endregion

        public BindingList<SwatMap3DAddFieldsView_Row_ViewModel> Map3DReportFieldRows { get; set; }

        #region - Private Methods

        /// <summary>
        /// Makes one row per crop planting that has a map in the range. The row is built from that
        /// planting's most recent map and is told which map IDs are already on the report.
        /// </summary>
        private void LoadSwatmap3DMostRecentObservationList(DateTime startDate, DateTime endDate)
        {
            ViewModelBase_Manager.ClearBindingList<SwatMap3DAddFieldsView_Row_ViewModel>(Map3DReportFieldRows);

            List<CropRecordsClientDB.CropPlanting> cropPlantings =
                                        CropRecordsClientDB.Farm_Manager.GetCropPlantingsMap3DInDateRange(farm1, StartDate, EndDate);

            foreach (CropPlanting cropPlanting in cropPlantings)
            {
                Map3D swatMap3DDB = CropPlantingManager.MostRecentMap3D(cropPlanting);

                SwatMap3DAddFieldsView_Row_ViewModel row_VM = new SwatMap3DAddFieldsView_Row_ViewModel();
                row_VM.LoadSwatMap3DObsCheckedList(swatMap3DDB, farm1, map3DIDsOnReport);
                Map3DReportFieldRows.Add(row_VM);
            }
        }

        /// <summary>
        /// Makes one row per map ID found in the range. Each Map3D is constructed from the farm's
        /// DBInfo and that ID.
        /// </summary>
        private void LoadAllSwatMap3DObservationList(DateTime startDate, DateTime endDate)
        {
            ViewModelBase_Manager.ClearBindingList<SwatMap3DAddFieldsView_Row_ViewModel>(Map3DReportFieldRows);

            List<Guid> map3Ds = CropRecordsClientDB.Farm_Manager.GetMap3DInDateRange(farm1, startDate, endDate);
            foreach (Guid map3Did in map3Ds)
            {
                Map3D swatMap3DDB = new Map3D(farm1.DBInfo, map3Did);

                SwatMap3DAddFieldsView_Row_ViewModel row_VM = new SwatMap3DAddFieldsView_Row_ViewModel();
                row_VM.LoadSwatMap3DObsCheckedList(swatMap3DDB, farm1, map3DIDsOnReport);
                Map3DReportFieldRows.Add(row_VM);
            }
        }
        #endregion

        /// <summary>
        /// Map IDs already on the report. SetMap3DReport fills this list without duplicates, and
        /// every row receives it when it is loaded.
        /// </summary>
        private List<Guid> map3DIDsOnReport = new List<Guid>();

        #region - Private Fields 

        private CropRecordsApp app;
        CropRecordsClientDB.Farm_Desktop farm1;

        private CropRecordsClientDB.Map3DReport map3DReport;

        private DateTime startDate;
        private DateTime endDate;

        private bool buttonEmptyReportChecked;
        private bool buttonFieldTodayChecked;
        private bool buttonFieldTodayYesterdayChecked;
        private bool buttonFieldCheckedSinceDate;
        private bool buttonFieldCheckedInDateRange;
        private string displaySinceDate;

        private DateTime selectedSinceDate;

        private DateTime selectedFromDate;

        private DateTime selectedToDate;

        private bool selectedSinceDateEnable;
        private bool selectedFromDateEnable;
        private bool selectedToDateEnable;

        /// <summary>
        /// Starts as true, so the first loads use the most-recent-per-planting listing.
        /// </summary>
        private bool swatMap3DMostRcnObsChecked = true;

        #endregion

        #region - Constructor 
        public SwatMap3DAddFieldsView_ViewModel() : base()
        {
            Map3DReportFieldRows = new BindingList<SwatMap3DAddFieldsView_Row_ViewModel>();
        }
        #endregion


        #region - Public Properties

        public DateTime StartDate
        {
            get
            {
                return startDate;
            }
            set
            {
                startDate = value;
                OnPropertyChanged("StartDate");
            }
        }

        public DateTime EndDate
        {
            get
            {
                return endDate;
            }
            set
            {
                endDate = value;
                OnPropertyChanged("EndDate");
            }
        }

        /// <summary>
        /// Choosing the empty report option only disables the three date pickers. It does not
        /// reload, so the rows from the last load stay in the list.
        /// </summary>
        public bool ButtonEmptyReportChecked
        {
            get
            {
                return buttonEmptyReportChecked;
            }
            set
            {
                buttonEmptyReportChecked = value;
                OnPropertyChanged("ButtonEmptyReportChecked");

                if (ButtonEmptyReportChecked)
                {
                    this.SelectedSinceDateEnable = false;
                    this.SelectedFromDateEnable = false;
                    this.SelectedToDateEnable = false;
                }
            }
        }

        /// <summary>
        /// Today covers the current local day, from its start to its end.
        /// </summary>
        public bool ButtonFieldTodayChecked
        {
            get
            {
                return buttonFieldTodayChecked;
            }
            set
            {
                buttonFieldTodayChecked = value;
                OnPropertyChanged("ButtonFieldTodayChecked");

                if (ButtonFieldTodayChecked)
                {
                    this.SelectedSinceDateEnable = false;
                    this.SelectedFromDateEnable = false;
                    this.SelectedToDateEnable = false;

                    DateTime fromDate = DateTime.Now;
                    StartDate = CRDateTimeHelper.StartOfDay(fromDate);
                    EndDate = CRDateTimeHelper.EndOfDay(fromDate);
                    LoadSwatMap3DObslistWithSelection(StartDate, EndDate);
                }
            }
        }

        /// <summary>
        /// The start moves back one day from the start of today, so the range covers two calendar
        /// days: all of yesterday and all of today.
        /// </summary>
        public bool ButtonFieldTodayYesterdayChecked
        {
            get
            {
                return buttonFieldTodayYesterdayChecked;
            }
            set
            {
                buttonFieldTodayYesterdayChecked = value;
                OnPropertyChanged("ButtonFieldTodayYesterdayChecked");

                if (ButtonFieldTodayYesterdayChecked)
                {
                    this.SelectedSinceDateEnable = false;
                    this.SelectedFromDateEnable = false;
                    this.SelectedToDateEnable = false;

                    DateTime fromDate = DateTime.Now;
                    StartDate = CRDateTimeHelper.StartOfDay(fromDate).AddDays(-1.0);
                    EndDate = CRDateTimeHelper.EndOfDay(fromDate);
                    LoadSwatMap3DObslistWithSelection(StartDate, EndDate);
                }
            }
        }

        /// <summary>
        /// Enables only the since picker. No load happens here; the rows reload when
        /// SelectedSinceDate is set.
        /// </summary>
        public bool ButtonFieldCheckedSinceDate
        {
            get
            {
                return buttonFieldCheckedSinceDate;
            }
            set
            {
                buttonFieldCheckedSinceDate = value;
                OnPropertyChanged("ButtonFieldCheckedSinceDate");

                if (ButtonFieldCheckedSinceDate)
                {
                    this.SelectedSinceDateEnable = true;
                    this.SelectedFromDateEnable = false;
                    this.SelectedToDateEnable = false;
                }
            }
        }

        /// <summary>
        /// Enables the from and to pickers and disables the since picker. The rows reload when
        /// either range date is set.
        /// </summary>
        public bool ButtonFieldCheckedInDateRange
        {
            get
            {
                return buttonFieldCheckedInDateRange;
            }
            set
            {
                buttonFieldCheckedInDateRange = value;
                OnPropertyChanged("ButtonFieldCheckedInDateRange");

                if (ButtonFieldCheckedInDateRange)
                {
                    this.SelectedFromDateEnable = true;
                    this.SelectedToDateEnable = true;
                    this.SelectedSinceDateEnable = false;
                }
            }
        }

        public string DisplaySinceDate
        {
            get
            {
                return displaySinceDate;
            }
            set
            {
                displaySinceDate = value;
                OnPropertyChanged("DisplaySinceDate");
            }
        }

        /// <summary>
        /// SpecifyKind marks the value as local time without shifting the clock. The range then
        /// runs from the chosen value up to the end of the current day.
        /// </summary>
        public DateTime SelectedSinceDate
        {
            get
            {
                return selectedSinceDate;
            }
            set
            {
                selectedSinceDate = DateTime.SpecifyKind(value, DateTimeKind.Local);
                OnPropertyChanged("SelectedSinceDate");
                StartDate = SelectedSinceDate;
                EndDate = CRDateTimeHelper.EndOfDay(DateTime.Now);
                LoadSwatMap3DObslistWithSelection(StartDate, EndDate);
            }
        }

        /// <summary>
        /// The range ends at the end of the day held in SelectedToDate, so picking a start keeps
        /// the current end day.
        /// </summary>
        public DateTime SelectedFromDate
        {
            get
            {
                return selectedFromDate;
            }
            set
            {
                selectedFromDate = DateTime.SpecifyKind(value, DateTimeKind.Local);
                OnPropertyChanged("SelectedFromDate");
                StartDate = SelectedFromDate;
                EndDate = CRDateTimeHelper.EndOfDay(SelectedToDate);
                LoadSwatMap3DObslistWithSelection(StartDate, EndDate);
            }
        }

        /// <summary>
        /// Uses the same range formula as SelectedFromDate, so changing either end gives the same
        /// result.
        /// </summary>
        public DateTime SelectedToDate
        {
            get
            {
                return selectedToDate;
            }
            set
            {
                selectedToDate = DateTime.SpecifyKind(value, DateTimeKind.Local);
                OnPropertyChanged("SelectedToDate");
                StartDate = SelectedFromDate;
                EndDate = CRDateTimeHelper.EndOfDay(SelectedToDate);
                LoadSwatMap3DObslistWithSelection(StartDate, EndDate);
            }
        }

        public bool SelectedSinceDateEnable
        {
            get
            {
                return selectedSinceDateEnable;
            }
            set
            {
                selectedSinceDateEnable = value;
                OnPropertyChanged("SelectedSinceDateEnable");
            }
        }
        public bool SelectedFromDateEnable
        {
            get
            {
                return selectedFromDateEnable;
            }
            set
            {
                selectedFromDateEnable = value;
                OnPropertyChanged("SelectedFromDateEnable");
            }
        }

        public bool SelectedToDateEnable
        {
            get
            {
                return selectedToDateEnable;
            }
            set
            {
                selectedToDateEnable = value;
                OnPropertyChanged("SelectedToDateEnable");
            }
        }
        /// <summary>
        /// Switching between most recent and all maps reloads the list with the current range.
        /// </summary>
        public bool SwatMap3DMostRcnObsChecked
        {
            get
            {
                return swatMap3DMostRcnObsChecked;
            }
            set
            {
                swatMap3DMostRcnObsChecked = value;
                OnPropertyChanged("SwatMap3DMostRcnObsChecked");

                LoadSwatMap3DObslistWithSelection(StartDate, EndDate);
            }
        }
        #endregion
        #region - OK and Cancel - Commands and Actions

        private ICommand okCommand = null;
        /// <summary>
        /// The command is created on first read and then cached through the null-coalescing
        /// assignment.
        /// </summary>
        public ICommand OkCommand
        {
            get
            {
                return okCommand ??= new DelegateCommand(okAction);
            }
        }

        /// <summary>
        /// Creates and saves a new Map3DReportField for each selected row, linking the report ID to
        /// the row's map ID. The parent window closes only after every save has run.
        /// </summary>
        public void okAction()
        {
            foreach (SwatMap3DAddFieldsView_Row_ViewModel row_VM in Map3DReportFieldRows)
            {
                if (row_VM.SwatMap3DObsIsSelected)
                {
                    Map3DReportField map3DReportField =
                            new Map3DReportField(map3DReport.DBInfo)
                            {
                                Map3DReportID = this.map3DReport.Map3DReportID,
                                Map3DID = row_VM.map3D.Map3DID
                            };

                    map3DReportField.Save();
                }
            }

            this.CloseParentWindow();
        }

        private ICommand cancelCommand = null;
        public ICommand CancelCommand
        {
            get
            {
                return cancelCommand ??= new DelegateCommand(CancelAction);
            }
        }

        /// <summary>
        /// Closes the parent window without saving anything.
        /// </summary>
        public void CancelAction()
        {
            this.CloseParentWindow();
        }
        #endregion
    }
}

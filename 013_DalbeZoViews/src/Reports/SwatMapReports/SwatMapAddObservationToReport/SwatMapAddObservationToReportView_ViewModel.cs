/*
 * Lists SWAT map observations scouted on a farm within a date range and lets the user add the
 * checked ones to a report. LoadSwatMapObservation, called from the new-report selection step,
 * copies that step's range and keeps a reference to it, so Select creates and saves a new report.
 * LoadSwatObservationForMainWindow sets its own filter to today, and Select then adds fields to
 * the parent's current report. The button and picker setters recompute StartDate and EndDate and
 * mostly rebuild SwatMapObservationLists at once, each row marking maps already in the parent
 * report.
 */
using System;
using System.Windows.Input;
using CropRecordsWPF;
using CropRecordsClientDB;
using CropRecordsPCL.Helper;
using System.ComponentModel;
using DalbeZo.Views.Reports.SwatMapReports.SwatMapReportMainViews;
using DalbeZo.Views.Reports.SwatMapReports.SwatMapAddNewReport;

namespace DalbeZo.Views.Reports.SwatMapReports.SwatMapAddObservationToReport
{
    public class SwatMapAddObservationToReportView_ViewModel : ViewModelBase
    {
        CropRecordsApp app;
        Farm_Desktop farm1;
        SwatMapReportMainView_ViewModel parentSwatMapReportMainView_ViewModel;
        /// <summary>
        /// Set only by LoadSwatMapObservation; while it is null, SelectCommandPressed extends the
        /// parent's existing report instead of creating a new one.
        /// </summary>
        SwatMapAddNewReportSelectionView_ViewModel swatMapAddNewReportSelectionView_ViewModel;

        /// <summary>
        /// Bound visibility flags, one for the map list and one for the filter options panel; each
        /// loader sets them from its arguments.
        /// </summary>
        bool mapListDetailVisible;
        bool optionDetailVisible;

        DateTime startDate;
        DateTime endDate;

        bool buttonEmptyReportChecked;
        bool buttonFieldTodayChecked;
        bool buttonFieldTodayYesterdayChecked;
        bool buttonFieldCheckedSinceDate;
        bool buttonFieldCheckedInDateRange;

        string displaySinceDate;

        DateTime selectedSinceDate;
        DateTime selectedFromDate;
        DateTime selectedToDate;

        bool selectedSinceDateEnable;
        bool selectedFromDateEnable;
        bool selectedToDateEnable;

        bool swatMapMostRcnObsChecked;

        /// <summary>
        /// Rows shown in the list; the loaders clear and refill this same BindingList, so bound
        /// controls see the change without being given a new collection.
        /// </summary>
        public BindingList<SwatMapObservationDataViewModel> SwatMapObservationLists { get; set; }


        public SwatMapAddObservationToReportView_ViewModel()
        {

            // Created here so the loaders can clear it before any row is added; without it the
            // first load would fail on a null list.
            SwatMapObservationLists = new BindingList<SwatMapObservationDataViewModel>();

        }
        public void LoadSwatMapObservation(CropRecordsApp app, SwatMapReportMainView_ViewModel parentSwatMapReportMainView_ViewModel,
            bool maplistDetailVisible, bool optionDetailVisible, Farm_Desktop farm1, SwatMapAddNewReportSelectionView_ViewModel swatMapAddNewReportSelectionView_ViewModel)
        {

            this.app = app;
            this.parentSwatMapReportMainView_ViewModel = parentSwatMapReportMainView_ViewModel;
            this.farm1 = farm1;
            this.swatMapAddNewReportSelectionView_ViewModel = swatMapAddNewReportSelectionView_ViewModel;

            // The range arrives from the selection step already computed, so this window's own
            // buttons and pickers are left untouched on this path.
            StartDate = swatMapAddNewReportSelectionView_ViewModel.StartDate;
            EndDate = swatMapAddNewReportSelectionView_ViewModel.EndDate;

            OptionDetailVisible = optionDetailVisible;
            MapListDetailVisible = maplistDetailVisible;

            // The most-recent choice is read from the selection step, not from this instance's
            // SwatMapMostRcnObsChecked, so no setter here triggers an extra reload.
            if (swatMapAddNewReportSelectionView_ViewModel.SwatMapMostRecentObsChecked)
            {
                LoadSwatmapMostRecentObservationList(StartDate, EndDate);
            }
            else
            {
                LoadAllSwatMapObservationList(StartDate, EndDate);
            }
        }

        public void LoadSwatObservationForMainWindow(CropRecordsApp app, SwatMapReportMainView_ViewModel parentSwatMapReportMainView_ViewModel,
            bool maplistDetailVisible, bool optionDetailVisible, Farm_Desktop farm1)
        {

            // app, parent and farm1 are stored before the buttons are set, because checking Today
            // reloads the list at once and that load reads farm1 and the parent.
            this.app = app;
            this.parentSwatMapReportMainView_ViewModel = parentSwatMapReportMainView_ViewModel;
            this.farm1 = farm1;
            ButtonFieldTodayChecked = true;
            // Setting the other buttons to false only stores and notifies; their setters act only
            // when set to true.
            ButtonFieldTodayYesterdayChecked = false;
            ButtonFieldCheckedSinceDate = false;
            ButtonFieldCheckedInDateRange = false;

            OptionDetailVisible = optionDetailVisible;
            MapListDetailVisible = maplistDetailVisible;

            // With the options panel shown, most-recent is turned on, and its setter reloads the
            // list a second time with that query.
            if (OptionDetailVisible)
            {
                
                SwatMapMostRcnObsChecked = true;
            }

            // Each picker setter below reloads the list again; after the three calls StartDate is
            // the start of today and EndDate is computed from today's end-of-day value.
            DateTime currentDt = DateTime.Now;
            SelectedSinceDate = CRDateTimeHelper.StartOfDay(currentDt);
            SelectedFromDate = CRDateTimeHelper.StartOfDay(currentDt);
            SelectedToDate = CRDateTimeHelper.EndOfDay(currentDt);

            // The pickers start disabled, yet the setters above have already run and changed the
            // range, because they do not check these flags.
            SelectedSinceDateEnable = false;
            SelectedFromDateEnable = false;
            SelectedToDateEnable = false;
        }
        /// <summary>
        /// Reloads from the StartDate and EndDate properties and picks the query by
        /// SwatMapMostRcnObsChecked; the setters assign those properties before calling it.
        /// </summary>
        public void LoadSwatMapObslistWithSelection(DateTime startDate, DateTime endDate)
        {
            if (SwatMapMostRcnObsChecked)
            {
                LoadSwatmapMostRecentObservationList(StartDate, EndDate);
            }
            else
            {
                LoadAllSwatMapObservationList(StartDate, EndDate);
            }
        }

        /// <summary>
        /// Rebuilds the list from GetMostRecentSwatMapScoutedInDateRange. Each returned ID is
        /// loaded as a SwatMap through the farm's DBInfo and wrapped in a row that checks itself
        /// against the parent report. An empty result leaves the list empty.
        /// </summary>
        void LoadSwatmapMostRecentObservationList(DateTime startDate, DateTime endDate)
        {

            SwatMapObservationLists.Clear();
            foreach (Guid swatMapIds in Farm_Manager.GetMostRecentSwatMapScoutedInDateRange(farm1, startDate, endDate))
            {
                SwatMap swatMap = new SwatMap(farm1.DBInfo, swatMapIds);
                SwatMapObservationDataViewModel swatMapObservationDataViewModel = new SwatMapObservationDataViewModel();
                swatMapObservationDataViewModel.LoadSwatMap3DObsCheckedList(swatMap, farm1, parentSwatMapReportMainView_ViewModel);
                SwatMapObservationLists.Add(swatMapObservationDataViewModel);
            }

        }

        /// <summary>
        /// Same rebuild, but the IDs come from GetSwatMapsScoutedInDateRange.
        /// </summary>
        void LoadAllSwatMapObservationList(DateTime startDate, DateTime endDate)
        {
            
            SwatMapObservationLists.Clear();
            foreach (Guid swatMapIds in Farm_Manager.GetSwatMapsScoutedInDateRange(farm1, startDate, endDate))
            {
                SwatMap swatMap = new SwatMap(farm1.DBInfo, swatMapIds);
                SwatMapObservationDataViewModel swatMapObservationDataViewModel = new SwatMapObservationDataViewModel();
                swatMapObservationDataViewModel.LoadSwatMap3DObsCheckedList(swatMap, farm1, parentSwatMapReportMainView_ViewModel);
                SwatMapObservationLists.Add(swatMapObservationDataViewModel);
            }

        }

        public bool MapListDetailVisible
        {
            get { return mapListDetailVisible; }
            set
            {
                mapListDetailVisible = value;
                OnPropertyChanged("MapListDetailVisible");
            }
        }

        public bool OptionDetailVisible
        {
            get { return optionDetailVisible; }
            set
            {
                optionDetailVisible = value;
                OnPropertyChanged("OptionDetailVisible");
            }
        }

       
        public DateTime StartDate
        {
            get { return startDate; }
            set
            {
                startDate = value;
                OnPropertyChanged("StartDate");
            }
        }

        public DateTime EndDate
        {
            get { return endDate; }
            set
            {
                endDate = value;
                OnPropertyChanged("EndDate");
            }
        }

        /// <summary>
        /// Unlike the selection step's version, Empty report here only disables the pickers: it
        /// neither clears the other buttons nor changes the range or the list.
        /// </summary>
        public bool ButtonEmptyReportChecked
        {
            get { return buttonEmptyReportChecked; }
            set
            {
                buttonEmptyReportChecked = value;
                OnPropertyChanged("ButtonEmptyReportChecked");

                if (ButtonEmptyReportChecked)
                {
                    SelectedSinceDateEnable = false;
                    SelectedFromDateEnable = false;
                    SelectedToDateEnable = false;
                }
            }
        }

        /// <summary>
        /// Today sets the range to the current day's start and end, taken from one DateTime.Now
        /// reading so both ends fall on the same day even near midnight, then reloads.
        /// </summary>
        public bool ButtonFieldTodayChecked
        {
            get { return buttonFieldTodayChecked; }
            set
            {
                buttonFieldTodayChecked = value;
                OnPropertyChanged("ButtonFieldTodayChecked");


                if (ButtonFieldTodayChecked)
                {
                    SelectedSinceDateEnable = false;
                    SelectedFromDateEnable = false;
                    SelectedToDateEnable = false;
                    DateTime dateTime = DateTime.Now;

                    StartDate = CRDateTimeHelper.StartOfDay(dateTime);
                    EndDate = CRDateTimeHelper.EndOfDay(dateTime);
                    LoadSwatMapObslistWithSelection(StartDate, EndDate);
                }
            }
        }

        public bool ButtonFieldTodayYesterdayChecked
        {
            get { return buttonFieldTodayYesterdayChecked; }
            set
            {
                buttonFieldTodayYesterdayChecked = value;
                OnPropertyChanged("ButtonFieldTodayYesterdayChecked");

                // The start moves back one day, so a reading taken at any time today covers two
                // full calendar days.
                if (ButtonFieldTodayYesterdayChecked)
                {
                    SelectedSinceDateEnable = false;
                    SelectedFromDateEnable = false;
                    SelectedToDateEnable = false;

                    DateTime dateTime = DateTime.Now;

                    StartDate = CRDateTimeHelper.StartOfDay(dateTime).AddDays(-1);
                    EndDate = CRDateTimeHelper.EndOfDay(dateTime);
                    LoadSwatMapObslistWithSelection(StartDate, EndDate);
                }
            }
        }



        public bool ButtonFieldCheckedSinceDate
        {
            get { return buttonFieldCheckedSinceDate; }
            set
            {
                buttonFieldCheckedSinceDate = value;
                OnPropertyChanged("ButtonFieldCheckedSinceDate");

                // Checking Since date or Date range only enables pickers; the list reloads later,
                // when a picker value changes.
                if (ButtonFieldCheckedSinceDate)
                {
                    SelectedSinceDateEnable = true;
                    SelectedFromDateEnable = false;
                    SelectedToDateEnable = false;
                }
            }
        }

        public bool ButtonFieldCheckedInDateRange
        {
            get { return buttonFieldCheckedInDateRange; }
            set
            {
                buttonFieldCheckedInDateRange = value;
                OnPropertyChanged("ButtonFieldCheckedInDateRange");

                if (ButtonFieldCheckedInDateRange)
                {
                    SelectedFromDateEnable = true;
                    SelectedToDateEnable = true;
                    SelectedSinceDateEnable = false;
                }
            }
        }

        public string DisplaySinceDate
        {
            get { return displaySinceDate; }
            set
            {
                displaySinceDate = value;
                OnPropertyChanged("DisplaySinceDate");
            }
        }

        /// <summary>
        /// Any change sets the range from this day to the end of today and reloads, whichever
        /// button is checked and even while the picker is disabled.
        /// </summary>
        public DateTime SelectedSinceDate
        {
            get { return selectedSinceDate; }
            set
            {
                selectedSinceDate = value;
                OnPropertyChanged("SelectedSinceDate");

                StartDate = SelectedSinceDate;
                EndDate = CRDateTimeHelper.EndOfDay(DateTime.Now);

                LoadSwatMapObslistWithSelection(StartDate, EndDate);
            }
        }

        public DateTime SelectedFromDate
        {
            get { return selectedFromDate; }
            set
            {
                selectedFromDate = value;
                OnPropertyChanged("SelectedFromDate");

                // EndDate is the end of the SelectedToDate day, so that whole day is included.
                StartDate = SelectedFromDate;
                EndDate = CRDateTimeHelper.EndOfDay(SelectedToDate);

                LoadSwatMapObslistWithSelection(StartDate, EndDate);
            }
        }

        /// <summary>
        /// Recomputes both ends from the current from and to values, so changing either picker
        /// gives the same range.
        /// </summary>
        public DateTime SelectedToDate
        {
            get { return selectedToDate; }
            set
            {
                selectedToDate = value;
                OnPropertyChanged("SelectedToDate");

                StartDate = SelectedFromDate;
                EndDate = CRDateTimeHelper.EndOfDay(SelectedToDate);
                LoadSwatMapObslistWithSelection(StartDate, EndDate);
            }
        }

        public bool SelectedSinceDateEnable
        {
            get { return selectedSinceDateEnable; }
            set
            {
                selectedSinceDateEnable = value;
                OnPropertyChanged("SelectedSinceDateEnable");
            }
        }

        public bool SelectedFromDateEnable
        {
            get { return selectedFromDateEnable; }
            set
            {
                selectedFromDateEnable = value;
                OnPropertyChanged("SelectedFromDateEnable");
            }
        }

        public bool SelectedToDateEnable
        {
            get { return selectedToDateEnable; }
            set
            {
                selectedToDateEnable = value;
                OnPropertyChanged("SelectedToDateEnable");
            }
        }



        /// <summary>
        /// Every change reloads with the current StartDate and EndDate, switching between the two
        /// queries.
        /// </summary>
        public bool SwatMapMostRcnObsChecked
        {
            get { return swatMapMostRcnObsChecked; }
            set
            {
                swatMapMostRcnObsChecked = value;
                OnPropertyChanged("SwatMapMostRcnObsChecked");


                LoadSwatMapObslistWithSelection(StartDate, EndDate);
            }
        }



        ICommand selectCommand;
        public ICommand SelectCommand
        {
            get
            {
                return selectCommand
                    ?? (selectCommand = new DelegateCommand(SelectCommandPressed));
            }
        }
        /// <summary>
        /// The current contact is read from the app's navigation state. With a selection step
        /// attached, a new SwatMapReport for this farm is saved, then a SwatMapReportField is saved
        /// for each checked row, and the parent view shows the new report's date and creator.
        /// Without one, the checked rows become fields of the parent's current report. Either way
        /// the window closes through CancelCommandPressed.
        /// </summary>
        public void SelectCommandPressed()
        {
            DBInfo dbInfo = app.NavigationState.dbinfo;

            Guid farmContactID = app.NavigationState.FarmContactID;

            FarmContact farmContact = new FarmContact(app.NavigationState.dbinfo, farmContactID);

            if (swatMapAddNewReportSelectionView_ViewModel != null)
            {
                // ReportDateTicks holds local DateTime.Now ticks; the report is saved before the
                // loop, and each field below uses its SwatMapReportID.
                SwatMapReport swatMapReport = new SwatMapReport(dbInfo)
                {
                    FarmID = farm1.FarmID,
                    FarmContactID = farmContact.FarmContactID,
                    ReportDateTicks = DateTime.Now.Ticks
                };
                swatMapReport.Save();

                foreach (SwatMapObservationDataViewModel swatMapObservationDataViewModel in SwatMapObservationLists)
                {
                    // Rows marked Already Added start unchecked with a disabled box, so they are
                    // normally skipped here.
                    if (swatMapObservationDataViewModel.SwatMapObsIsSelected)
                    {
                        SwatMapReportField swatMapReportField1 = new SwatMapReportField(dbInfo)
                        {
                            SwatMapReportID = swatMapReport.SwatMapReportID,
                            SwatMapID = swatMapObservationDataViewModel.swatMap.SwatMapID
                        };

                        swatMapReportField1.Save();
                    }
                }

                // The parent's header is filled from the saved report: the date as abbreviated
                // weekday, month, day and year, the creator's full name from the report's contact,
                // and an empty description.
                parentSwatMapReportMainView_ViewModel.SelectedReportDate = new DateTime(swatMapReport.ReportDateTicks).ToLocalTime().ToString("ddd MMM dd, yyyy");
                parentSwatMapReportMainView_ViewModel.CreatedBy = swatMapReport.FarmContact.Contact.FullName;
                parentSwatMapReportMainView_ViewModel.SelectedReportDescription = "";

                // Enables and shows the parent's report grid now that a report exists.
                parentSwatMapReportMainView_ViewModel.ReportLoadGridEnable = true;
                parentSwatMapReportMainView_ViewModel.ReportLoadGridVisible = true;
            }
            else
            {
                foreach (SwatMapObservationDataViewModel swatMapObservationDataViewModel in SwatMapObservationLists)
                {
                    if (swatMapObservationDataViewModel.SwatMapObsIsSelected)
                    {
                        // Fields are attached to the report the parent already holds; no new
                        // report record is created on this path.
                        SwatMapReportField swatMapReportField1 = new SwatMapReportField(dbInfo)
                        {
                            SwatMapReportID = parentSwatMapReportMainView_ViewModel.swatMapReport.SwatMapReportID,
                            SwatMapID = swatMapObservationDataViewModel.swatMap.SwatMapID
                        };

                      
                        swatMapReportField1.Save();
                    }
                }
            }
            // Closes the window whether or not any row was checked; with none checked, the
            // new-report path still leaves a saved report with no fields.
            CancelCommandPressed();
        }

        ICommand cancelCommand;
        public ICommand CancelCommand
        {
            get
            {
                return cancelCommand
                    ?? (cancelCommand = new DelegateCommand(CancelCommandPressed));
            }
        }
        /// <summary>
        /// Turns the picker flags off before closing; their setters do not reload, so nothing is
        /// queried on the way out.
        /// </summary>
        public void CancelCommandPressed()
        {
            SelectedSinceDateEnable = false;
            SelectedFromDateEnable = false;
            SelectedToDateEnable = false;
            CloseParentWindow();
        }
    }
}

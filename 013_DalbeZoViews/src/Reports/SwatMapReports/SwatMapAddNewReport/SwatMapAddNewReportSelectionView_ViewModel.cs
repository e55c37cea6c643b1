/*
 * Drives the first step of creating a SWAT map report. The user picks a date filter (empty report,
 * today, today and yesterday, since a date, or a date range) plus a most-recent option, and the
 * choice is reduced to a StartDate and EndDate pair. The button setters toggle which date pickers
 * are enabled, and the picker setters push their values into that pair.
 * LoadSwatMapReportObsCriteria must run first, because it stores the app, farm and parent view
 * model used later. Next closes this window and opens the observation picker, which copies the
 * range and the most-recent choice from this instance.
 */
using System;
using System.Windows.Input;
using CropRecordsWPF;
using DalbeZo.Views.Reports.SwatMapReports.SwatMapAddObservationToReport;
using DalbeZo.Views.Reports.SwatMapReports.SwatMapReportMainViews;

namespace DalbeZo.Views.Reports.SwatMapReports.SwatMapAddNewReport
{
    public class SwatMapAddNewReportSelectionView_ViewModel : ViewModelBase
    {
        CropRecordsApp app;
        CropRecordsClientDB.Farm_Desktop farm1;
        DalbeZo.Views.Reports.SwatMapReports.SwatMapReportMainViews.SwatMapReportMainView_ViewModel parentSwatMap3DReportMainViewModel;
        /// <summary>
        /// Created once in the constructor and reused, so each Next press reloads the same
        /// observation view model rather than a new one.
        /// </summary>
        SwatMapAddObservationToReportView_ViewModel swatMapAddObservationToReportView_ViewModel;

        DateTime startDate;
        DateTime endDate;

        // Start Selection Criteria.
        bool buttonEmptyReportChecked;
        bool buttonFieldTodayChecked;
        bool buttonFieldTodayYesterdayChecked;
        bool buttonFieldCheckedSinceDate;
        bool buttonFieldCheckedInDateRange;

        DateTime selectedSinceDate;
        DateTime selectedFromDate;
        DateTime selectedToDate;

        bool selectedSinceDateEnable;
        bool selectedFromDateEnable;
        bool selectedToDateEnable;

        bool swatMapMostRecentObsChecked;
       



        public SwatMapAddNewReportSelectionView_ViewModel()
        {
            swatMapAddObservationToReportView_ViewModel = new SwatMapAddObservationToReportView_ViewModel();
        }

        public void LoadSwatMapReportObsCriteria(CropRecordsApp app, CropRecordsClientDB.Farm_Desktop farm1, SwatMapReportMainView_ViewModel parentSwatMap3DReportMainViewModel)
        {
            this.app = app;
            this.farm1 = farm1;
            this.parentSwatMap3DReportMainViewModel = parentSwatMap3DReportMainViewModel;

            // All three pickers start on today. Because each picker setter also writes one end of
            // the range, StartDate ends up as the start of today and EndDate as the end of today.
            DateTime currentDt = DateTime.Now;
            SelectedSinceDate = CropRecordsPCL.Helper.CRDateTimeHelper.StartOfDay(currentDt);
            SelectedFromDate = CropRecordsPCL.Helper.CRDateTimeHelper.StartOfDay(currentDt);
            SelectedToDate = CropRecordsPCL.Helper.CRDateTimeHelper.EndOfDay(currentDt);

            SelectedSinceDateEnable = false;
            SelectedFromDateEnable = false;
            SelectedToDateEnable = false;

            // Empty report is the default choice; its setter also clears the other four buttons
            // and disables all the pickers.
            ButtonEmptyReportChecked = true;
            SwatMapMostRecentObsChecked = true;           
        }
      
        /// <summary>
        /// Lower bound of the observation range, which the observation picker copies in
        /// LoadSwatMapObservation.
        /// </summary>
        public DateTime StartDate
        {
            get { return startDate; }
            set
            {
                startDate = value;
                OnPropertyChanged("StartDate");
            }
        }

        /// <summary>
        /// Upper bound of the same range; the setters in this class store an end-of-day value here
        /// so that the last day is included.
        /// </summary>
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
        /// Acts as one option of a radio group: checking it clears the four field buttons and
        /// disables all pickers, but leaves StartDate and EndDate as they were.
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
                    ButtonFieldTodayChecked = false;
                    ButtonFieldTodayYesterdayChecked = false;
                    ButtonFieldCheckedSinceDate = false;
                    ButtonFieldCheckedInDateRange = false;
                    SelectedSinceDateEnable = false;
                    SelectedFromDateEnable = false;
                    SelectedToDateEnable = false;
                }
            }
        }

        /// <summary>
        /// Checking Today disables the pickers and sets the range to the start and end of the
        /// current day; unchecking it leaves the range unchanged.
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

                    StartDate = CropRecordsPCL.Helper.CRDateTimeHelper.StartOfDay(DateTime.Now);
                    EndDate = CropRecordsPCL.Helper.CRDateTimeHelper.EndOfDay(DateTime.Now);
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

                if (ButtonFieldTodayYesterdayChecked)
                {
                    SelectedSinceDateEnable = false;
                    SelectedFromDateEnable = false;
                    SelectedToDateEnable = false;

                    // Covers yesterday's start through the end of today, as the picker's version of
                    // this button does.
                    StartDate = CropRecordsPCL.Helper.CRDateTimeHelper.StartOfDay(DateTime.Now).AddDays(-1);
                    // With both ends taken from DateTime.Now, the range spans two whole calendar
                    // days, about 48 hours.
                    EndDate = CropRecordsPCL.Helper.CRDateTimeHelper.EndOfDay(DateTime.Now);
                }
            }
        }



        /// <summary>
        /// Checking Since date enables only the since picker, and the range runs from the current
        /// SelectedSinceDate to the end of today.
        /// </summary>
        public bool ButtonFieldCheckedSinceDate
        {
            get { return buttonFieldCheckedSinceDate; }
            set
            {
                buttonFieldCheckedSinceDate = value;
                OnPropertyChanged("ButtonFieldCheckedSinceDate");

                if (ButtonFieldCheckedSinceDate)
                {
                    SelectedSinceDateEnable = true;
                    SelectedFromDateEnable = false;
                    SelectedToDateEnable = false;
                    StartDate = SelectedSinceDate;
                    EndDate = CropRecordsPCL.Helper.CRDateTimeHelper.EndOfDay(DateTime.Now);
                }
            }
        }

        /// <summary>
        /// Checking Date range enables the from and to pickers; StartDate takes SelectedFromDate
        /// and EndDate takes the end of the SelectedToDate day.
        /// </summary>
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
                    StartDate = SelectedFromDate;
                    EndDate = CropRecordsPCL.Helper.CRDateTimeHelper.EndOfDay(SelectedToDate);
                }
            }
        }

        /// <summary>
        /// Changing this picker writes StartDate whichever button is checked and leaves EndDate
        /// alone, so EndDate keeps whatever the last button or picker set.
        /// </summary>
        public DateTime SelectedSinceDate
        {
            get { return selectedSinceDate; }
            set
            {
                selectedSinceDate = value;
                OnPropertyChanged("SelectedSinceDate");

                StartDate = SelectedSinceDate;
            }
        }

        /// <summary>
        /// Like SelectedSinceDate, this writes StartDate on every change, so whichever of the two
        /// pickers changed last sets the lower bound.
        /// </summary>
        public DateTime SelectedFromDate
        {
            get { return selectedFromDate; }
            set
            {
                selectedFromDate = value;
                OnPropertyChanged("SelectedFromDate");

                StartDate = SelectedFromDate;
            }
        }

        /// <summary>
        /// Every change moves EndDate to the end of the picked day, so a day picked at any hour
        /// still counts in full.
        /// </summary>
        public DateTime SelectedToDate
        {
            get { return selectedToDate; }
            set
            {
                selectedToDate = value;
                OnPropertyChanged("SelectedToDate");

                EndDate = CropRecordsPCL.Helper.CRDateTimeHelper.EndOfDay(SelectedToDate);
            }
        }

        /// <summary>
        /// Enable flags bound to the three date pickers; in this class only the button setters and
        /// LoadSwatMapReportObsCriteria change them.
        /// </summary>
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
        /// When true, the next step loads its list with the most-recent query instead of the query
        /// for all scouted maps in the range.
        /// </summary>
        public bool SwatMapMostRecentObsChecked
        {
            get { return swatMapMostRecentObsChecked; }
            set
            {
                swatMapMostRecentObsChecked = value;
                OnPropertyChanged("SwatMapMostRecentObsChecked");
            }
        }

        ICommand nextCommand;
        public ICommand NextCommand
        {
            get
            {
                return nextCommand
                    ?? (nextCommand = new DelegateCommand(GoToNextLevel));
            }
        }
        /// <summary>
        /// Closes this window, then loads the observation picker with the map list shown and the
        /// options panel hidden. It passes this instance so that the picker takes the chosen range
        /// and, on Select, creates a new report.
        /// </summary>
        void GoToNextLevel()
        {
            CloseThisWindow();

            bool maplistDetailVisible = true; bool optionDetailVisible = false;
            swatMapAddObservationToReportView_ViewModel.LoadSwatMapObservation(app, parentSwatMap3DReportMainViewModel, maplistDetailVisible, optionDetailVisible, farm1, this);

            app.DisplayWPFWindow(null, "Swat Map Observations",
               System.Windows.ResizeMode.NoResize, new SwatMapAddObservationToReportView_View(),
               swatMapAddObservationToReportView_ViewModel, 700, 800);
        }

        /// <summary>
        /// Also bound to Cancel; closing here saves nothing, since this class writes no records.
        /// </summary>
        public void CloseThisWindow()
        {
            CloseParentWindow();
        }


        ICommand cancelCommand;
        public ICommand CancelCommand
        {
            get
            {
                return cancelCommand
                    ?? (cancelCommand = new DelegateCommand(CloseThisWindow));
            }
        }
    }
}

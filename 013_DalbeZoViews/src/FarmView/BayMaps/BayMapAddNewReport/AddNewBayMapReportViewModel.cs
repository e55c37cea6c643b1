/*
 * First window in adding a bay map report. It offers an empty report, today, today and yesterday,
 * since a date, or a date range. Each option's setter enables the matching date pickers and sets
 * StartDate, and the pickers keep StartDate and EndDate in step as they change. LoadBayMaps must
 * run before Next, because GoToNextLevel passes on the app, farm and parent view model stored
 * there. Next closes this window and opens the observation window with the view model created in
 * the constructor.
 */
using DalbeZo.Views.FarmView.BayMaps.BayMapMainView;
using CropRecordsClientDB;
using System;
using System.Windows.Input;
using Microsoft.Extensions.DependencyInjection;
using CropRecordsWPF;
using System.Windows;
namespace DalbeZo.Views.FarmView.BayMaps.BayMapAddNewReport
{
    public class AddNewBayMapReportViewModel : ViewModelBase
    {
        /// <summary>
        /// These three fields are set only by LoadBayMaps and remain null until it runs.
        /// </summary>
        private CropRecordsApp app;
        private Farm_Desktop farm1;
        private BayMaps_ViewModel bayMaps_MainViewModel;
        private AddNewBayMapObservationReportViewModel? addNewBayMapObservationReportViewModel;

        public AddNewBayMapReportViewModel()
        {
            // Created once and reused on every Next, so the observation window always receives the
            // same instance.
            addNewBayMapObservationReportViewModel = new AddNewBayMapObservationReportViewModel();
        }
        /// <summary>
        /// Order matters. Choosing the empty report first disables the pickers. Each date setter
        /// then overwrites StartDate; Since and From share one value, so StartDate ends up as that
        /// value whichever runs last.
        /// </summary>
        public void LoadBayMaps(CropRecordsApp app, Farm_Desktop farm1, BayMaps_ViewModel bayMaps_ViewModel)
        {
            this.app = app;
            this.farm1 = farm1;
            this.bayMaps_MainViewModel = bayMaps_ViewModel;
            ButtonEmptyReportChecked = true;
            // The current instant in UTC is used as the initial value for all three pickers, so
            // StartDate starts at that instant.
            DateTime addNewBMRDate = DateTime.Now.ToUniversalTime();
            SelectedSinceDate = addNewBMRDate;
            SelectedFromDate = addNewBMRDate;
            // Setting SelectedToDate also sets EndDate, to the end of that same day.
            SelectedToDate = addNewBMRDate;
            // These flags were already cleared by the empty-report setter above; setting them
            // again has no further effect.
            SelectedSinceDateEnable = false;
            SelectedFromDateEnable = false;
            SelectedToDateEnable = false;
            BayMapChecked = true;
        }


        private DateTime startDate;
        /// <summary>
        /// Every option and the since/from pickers write this value, so the last write wins.
        /// </summary>
        public DateTime StartDate
        {
            get { return startDate; }
            set
            {
                startDate = value;
                OnPropertyChanged(nameof(StartDate));
            }
        }

        private DateTime endDate;
        /// <summary>
        /// Only the SelectedToDate setter assigns this.
        /// </summary>
        public DateTime EndDate
        {
            get { return endDate; }
            set
            {
                endDate = value;
                OnPropertyChanged(nameof(EndDate));
            }
        }

        private bool buttonEmptyReportChecked;
        /// <summary>
        /// Only this option clears the other option flags. Those setters act only on true, so
        /// clearing them changes nothing else. StartDate and EndDate keep their previous values.
        /// </summary>
        public bool ButtonEmptyReportChecked
        {
            get { return buttonEmptyReportChecked; }
            set
            {
                buttonEmptyReportChecked = value;
                OnPropertyChanged(nameof(ButtonEmptyReportChecked));
                if(ButtonEmptyReportChecked == true)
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

        private bool buttonFieldTodayChecked;
        /// <summary>
        /// EndDate is not touched here and stays at whatever SelectedToDate last produced.
        /// </summary>
        public bool ButtonFieldTodayChecked
        {
            get { return buttonFieldTodayChecked; }
            set
            {
                buttonFieldTodayChecked = value;
                OnPropertyChanged(nameof(ButtonFieldTodayChecked));
                if(ButtonFieldTodayChecked == true)
                {
                    SelectedSinceDateEnable = false;
                    SelectedFromDateEnable = false;
                    SelectedToDateEnable = false;
                    // Midnight of today in local time, unlike the UTC value set on load.
                    StartDate = DateTime.Now.Date;

                }
            }
        }

        private bool buttonFieldTodayYesterdayChecked;
        /// <summary>
        /// For example, at 14:00 on any day, StartDate becomes 00:00 local time on the previous
        /// day.
        /// </summary>
        public bool ButtonFieldTodayYesterdayChecked
        {
            get { return buttonFieldTodayYesterdayChecked; }
            set
            {
                buttonFieldTodayYesterdayChecked = value;
                OnPropertyChanged(nameof(ButtonFieldTodayYesterdayChecked));
                if(ButtonFieldTodayYesterdayChecked == true)
                {
                    SelectedSinceDateEnable = false;
                    SelectedFromDateEnable = false;
                    SelectedToDateEnable = false;
                    DateTime yesterDayObservationDate = DateTime.Now.Date;
                    StartDate = yesterDayObservationDate.AddDays(-1);

                }
            }
        }
        private bool buttonFieldCheckedSinceDate;
        public bool ButtonFieldCheckedSinceDate
        {
            get { return buttonFieldCheckedSinceDate; }
            set
            {
                buttonFieldCheckedSinceDate = value;
                OnPropertyChanged(nameof(ButtonFieldCheckedSinceDate));
                if(ButtonFieldCheckedSinceDate == true)
                {
                    // Only the since picker is enabled; StartDate is reset to its value and then
                    // follows it through the SelectedSinceDate setter.
                    SelectedSinceDateEnable = true;
                    SelectedFromDateEnable = false;
                    SelectedToDateEnable = false;
                    StartDate = SelectedSinceDate;
                }
            }
        }

        private bool buttonFieldCheckedInDateRange;
        /// <summary>
        /// Since is disabled here, but the since picker's setter still rewrites StartDate if it
        /// changes later.
        /// </summary>
        public bool ButtonFieldCheckedInDateRange
        {
            get { return buttonFieldCheckedInDateRange; }
            set
            {
                buttonFieldCheckedInDateRange = value;
                OnPropertyChanged(nameof(ButtonFieldCheckedInDateRange));
                if(ButtonFieldCheckedInDateRange == true)
                {
                    SelectedFromDateEnable = true;
                    SelectedToDateEnable = true;
                    SelectedSinceDateEnable = false;
                    // The range starts at the from picker's shown value; EndDate already follows
                    // the to picker.
                    StartDate = SelectedFromDate;
                }
            }
        }

        private DateTime selectedSinceDate;
        /// <summary>
        /// StartDate is rewritten on every change, whichever option is currently active.
        /// </summary>
        public DateTime SelectedSinceDate
        {
            get { return selectedSinceDate; }
            set
            {
                selectedSinceDate = value;
                OnPropertyChanged(nameof(SelectedSinceDate));
                StartDate = SelectedSinceDate;
            }
        }

        private DateTime selectedFromDate;
        /// <summary>
        /// Like the since picker, this overwrites StartDate regardless of the active option.
        /// </summary>
        public DateTime SelectedFromDate
        {
            get { return selectedFromDate; }
            set
            {
                selectedFromDate = value;
                OnPropertyChanged(nameof(SelectedFromDate));
                StartDate = SelectedFromDate;
            }
        }

        private DateTime selectedToDate;
        /// <summary>
        /// The only path that updates EndDate; the pickers for since and from never change it.
        /// </summary>
        public DateTime SelectedToDate
        {
            get { return selectedToDate; }
            set
            {
                selectedToDate = value;
                OnPropertyChanged(nameof(SelectedToDate));
                EndDate = CropRecordsPCL.Helper.CRDateTimeHelper.EndOfDay(SelectedToDate);
            }
        }

        private bool selectedSinceDateEnable;
        /// <summary>
        /// This flag and the two below are toggled by the option setters to enable or disable each
        /// date picker.
        /// </summary>
        public bool SelectedSinceDateEnable
        {
            get { return selectedSinceDateEnable; }
            set
            {
                selectedSinceDateEnable = value;
                OnPropertyChanged(nameof(SelectedSinceDateEnable));
            }
        }

        private bool selectedFromDateEnable;
        public bool SelectedFromDateEnable
        {
            get { return selectedFromDateEnable; }
            set
            {
                selectedFromDateEnable = value;
                OnPropertyChanged(nameof(SelectedFromDateEnable));
            }
        }

        private bool selectedToDateEnable;
        public bool SelectedToDateEnable
        {
            get { return selectedToDateEnable; }
            set
            {
                selectedToDateEnable = value;
                OnPropertyChanged(nameof(SelectedToDateEnable));
            }
        }

        private bool bayMapChecked;
        /// <summary>
        /// Set true by LoadBayMaps; nothing else here reads or changes it.
        /// </summary>
        public bool BayMapChecked
        {
            get { return bayMapChecked; }
            set
            {
                bayMapChecked = value;
                OnPropertyChanged(nameof(BayMapChecked));
            }
        }




        /// <summary>
        /// Both commands are created lazily with ??= and then reused on every get.
        /// </summary>
        private ICommand? nextCommand;
        public ICommand NextCommand
        {
            get
            {
                return nextCommand ??= new DelegateCommand(GoToNextLevel);
            }
        }

        /// <summary>
        /// Closes this window first, then loads observations with select-all on and show-more off.
        /// It passes this view model so the next step can read the chosen dates and options.
        /// Finally it opens a fixed-size window at 700 by 800.
        /// </summary>
        private void GoToNextLevel()
        {
            this.CloseThisWindow();

            bool selectAllChecked = true;
            bool showMoreChecked = false;
            addNewBayMapObservationReportViewModel.LoadBayMapObservations(app, this, selectAllChecked, showMoreChecked, farm1, bayMaps_MainViewModel);
            app.DisplayWPFWindow(null, "Add Map Observation", ResizeMode.NoResize, new AddNewBayMapObservationReportView { }, addNewBayMapObservationReportViewModel!, 700, 800);
        }

        /// <summary>
        /// Shared by CancelCommand and by the first step of GoToNextLevel.
        /// </summary>
        public void CloseThisWindow()
        {
            this.CloseParentWindow();
        }

        private ICommand? cancelCommand;
        public ICommand CancelCommand
        {
            get
            {
                return cancelCommand ??= new DelegateCommand(CloseThisWindow);
            }
        }

    }
}

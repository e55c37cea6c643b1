/*
 * Backs a dialog that lists bay maps scouted on a farm within a chosen date range and lets the
 * user attach the ticked ones to a bay map report. SetBayMapReport must run first: it stores the
 * farm and the report, then sets the radio-button and date properties, and those setters
 * immediately reload the list through LoadBayMapObslistWithSelection. Each reload clears
 * BayMapObservationLists and refills it with one row view model per map. BayMapMostRcnObsChecked
 * decides whether the rows are only the most recent maps or all maps. SelectCommandPressed writes
 * a report-field record for every ticked row and then closes the window the same way Cancel does.
 */
using CropRecordsClientDB;
using CropRecordsPCL.Helper;
using CropRecordsWPF;
using System;
using System.ComponentModel;
using System.Windows.Input;

namespace DalbeZo.Views.Reports.BayMapReports {
    public class BayMapAddObservationToReportView_ViewModel : ViewModelBase {
        private CropRecordsApp app;
        private Farm_Desktop farm1;
        /// <summary>
        /// Report that the chosen maps are linked to. Its BayMapReportFields list is handed to
        /// every row view model when loading, and its ID and DBInfo are used for the records saved
        /// in SelectCommandPressed.
        /// </summary>
        private BayMapReport bayMapReport;

        private bool mapListDetailVisible;
        private bool optionDetailVisible;
        /// <summary>
        /// Current query range. The radio-button and date-picker setters assign these through the
        /// StartDate and EndDate properties just before they reload.
        /// </summary>
        private DateTime startDate;
        private DateTime endDate;

        private bool buttonEmptyReportChecked;
        private bool buttonFieldTodayChecked;
        private bool buttonFieldTodayYesterdayChecked;
        private bool buttonFieldCheckedSinceDate;
        private bool buttonFieldCheckedInDateRange;
        private string dateRangeOptions;
        private string displaySinceDate;

        private DateTime selectedSinceDate;
        private DateTime selectedFromDate;
        private DateTime selectedToDate;
        private bool selectedSinceDateEnable;
        private bool selectedFromDateEnable;
        private bool selectedToDateEnable;

        private bool bayMapMostRcnObsChecked;
        private ICommand selectCommand;
        private ICommand cancelCommand;

        public BindingList<BayMapObservationDataViewModel> BayMapObservationLists { get; set; }

        public BayMapAddObservationToReportView_ViewModel() {
            BayMapObservationLists = new BindingList<BayMapObservationDataViewModel>();
        }

        /// <summary>
        /// Must be called before anything triggers a load, because the loaders dereference farm1
        /// and bayMapReport. The three fields are stored first for that reason: setting
        /// ButtonFieldTodayChecked to true on the next line already reloads the list for today.
        /// </summary>
        public void SetBayMapReport(CropRecordsApp app, bool maplistDetailVisible, bool optionDetailVisible, Farm_Desktop farm1, BayMapReport bayMapReport) {
            this.app = app;
            this.farm1 = farm1;
            this.bayMapReport = bayMapReport;

            ButtonFieldTodayChecked = true;
            ButtonFieldTodayYesterdayChecked = false;
            ButtonFieldCheckedSinceDate = false;
            ButtonFieldCheckedInDateRange = false;
            OptionDetailVisible = optionDetailVisible;
            MapListDetailVisible = maplistDetailVisible;

            // Turning the most-recent option on reloads the list again. When the option panel is
            // hidden, the flag keeps its current value, which is false on a fresh instance, so all
            // maps in range are listed.
            if (OptionDetailVisible) {
                BayMapMostRcnObsChecked = true;
            }

            var today = DateTime.Now;

            // Each of these three setters also sets StartDate and EndDate and reloads, so the list
            // is rebuilt three more times here. SelectedToDate runs last, so the range ends as
            // start of today through end of today, the same range the Today button uses.
            SelectedSinceDate = today.StartOfDay();
            SelectedFromDate = today.StartOfDay();
            SelectedToDate = today.EndOfDay();
            // The pickers start disabled because the Today option is selected. The since-date and
            // date-range radio setters enable them.
            SelectedSinceDateEnable = false;
            SelectedFromDateEnable = false;
            SelectedToDateEnable = false;
        }

        /// <summary>
        /// Chooses the most-recent or the all-maps loader from BayMapMostRcnObsChecked. The range
        /// handed on is read from the StartDate and EndDate properties. Every caller in this class
        /// sets those properties just before calling, so they hold the same values as the
        /// arguments.
        /// </summary>
        public void LoadBayMapObslistWithSelection(DateTime startDate, DateTime endDate) {
            if (BayMapMostRcnObsChecked) {
                LoadBayMapMostRecentObservationList(StartDate, EndDate);
            }
            else {
                LoadAllBayMapObservationList(StartDate, EndDate);
            }
        }

        /// <summary>
        /// Clears the list first so a reload replaces rows rather than appending them. Each map
        /// returned for the range is wrapped in a BayMap bound to the farm's DBInfo, then given its
        /// own row view model together with the report's fields list.
        /// </summary>
        private void LoadBayMapMostRecentObservationList(DateTime startDate, DateTime endDate) {
            this.ClearBindingList(BayMapObservationLists);

            var farmMostRecentMapsScoutedInDateRange = farm1.GetMostRecentBayMapScoutedInDateRange(startDate, endDate);
            var bayMapReportFieldsList = bayMapReport.BayMapReportFields(false);

            foreach (var farmMostRecentMapInDateRange in farmMostRecentMapsScoutedInDateRange) {

                BayMap bayMap = new BayMap(farm1.DBInfo, farmMostRecentMapInDateRange);

                var bayMapObservationData = new BayMapObservationDataViewModel();

                bayMapObservationData.LoadBayMapObsCheckedList(bayMap, farm1, bayMapReportFieldsList);

                BayMapObservationLists.Add(bayMapObservationData);

            }

        }

        /// <summary>
        /// Same steps as the most-recent loader, but over every map the farm returns as scouted in
        /// the range. An empty result leaves the list empty.
        /// </summary>
        private void LoadAllBayMapObservationList(DateTime startDate, DateTime endDate) {
            this.ClearBindingList(BayMapObservationLists);

            var allBayMapsScoutedInDateRange = farm1.GetBayMapsScoutedInDateRange(startDate, endDate);
            var bayMapReportFieldsList = bayMapReport.BayMapReportFields(false);

            foreach (var allMapsInDateRange in allBayMapsScoutedInDateRange) {

                BayMap bayMap = new BayMap(farm1.DBInfo, allMapsInDateRange);

                var bayMapObservationData = new BayMapObservationDataViewModel();

                bayMapObservationData.LoadBayMapObsCheckedList(bayMap, farm1, bayMapReportFieldsList);

                BayMapObservationLists.Add(bayMapObservationData);

            }

        }

        public bool MapListDetailVisible {
            get => mapListDetailVisible;

            set {
                mapListDetailVisible = value;
                OnPropertyChanged("MapListDetailVisible");
            }
        }

        public bool OptionDetailVisible {
            get => optionDetailVisible;

            set {
                optionDetailVisible = value;
                OnPropertyChanged("OptionDetailVisible");
            }
        }

        public DateTime StartDate {
            get => startDate;

            set {
                startDate = value;
                OnPropertyChanged("StartDate");
            }
        }
        public DateTime EndDate {
            get => endDate;

            set {
                endDate = value;
                OnPropertyChanged("EndDate");
            }
        }


        /// <summary>
        /// Only disables the date pickers. It neither changes the range nor reloads, so the list
        /// keeps whatever the previous option loaded.
        /// </summary>
        public bool ButtonEmptyReportChecked {
            get => buttonEmptyReportChecked;

            set {
                buttonEmptyReportChecked = value;
                OnPropertyChanged("ButtonEmptyReportChecked");
                if (ButtonEmptyReportChecked) {
                    SelectedSinceDateEnable = false;
                    SelectedFromDateEnable = false;
                    SelectedToDateEnable = false;
                }
            }
        }

        /// <summary>
        /// Reacts only when set to true. Clearing the flag does nothing, which is what happens to
        /// the previously checked button in a radio group.
        /// </summary>
        public bool ButtonFieldTodayChecked {
            get => buttonFieldTodayChecked;

            set {
                buttonFieldTodayChecked = value;
                OnPropertyChanged("ButtonFieldTodayChecked");
                if (ButtonFieldTodayChecked) {
                    SelectedSinceDateEnable = false;
                    SelectedFromDateEnable = false;
                    SelectedToDateEnable = false;

                    var today = DateTime.Now;
                    StartDate = today.StartOfDay();
                    EndDate = today.EndOfDay();

                    LoadBayMapObslistWithSelection(StartDate, EndDate);
                }
            }
        }

        public bool ButtonFieldTodayYesterdayChecked {
            get => buttonFieldTodayYesterdayChecked;

            set {
                buttonFieldTodayYesterdayChecked = value;
                OnPropertyChanged("ButtonFieldTodayYesterdayChecked");
                if (ButtonFieldTodayYesterdayChecked) {
                    SelectedSinceDateEnable = false;
                    SelectedFromDateEnable = false;
                    SelectedToDateEnable = false;

                    var today = DateTime.Now;
                    // The range covers yesterday and today. For example, run at midday on day D,
                    // it spans 00:00 of day D-1 to the end of day D.
                    StartDate = today.StartOfDay().AddDays(-1);
                    EndDate = today.EndOfDay();

                    LoadBayMapObslistWithSelection(StartDate, EndDate);
                }
            }
        }
        /// <summary>
        /// Enables only the since-date picker and does not reload. The list changes once
        /// SelectedSinceDate is set.
        /// </summary>
        public bool ButtonFieldCheckedSinceDate {
            get => buttonFieldCheckedSinceDate;

            set {
                buttonFieldCheckedSinceDate = value;
                OnPropertyChanged("ButtonFieldCheckedSinceDate");
                if (ButtonFieldCheckedSinceDate) {
                    SelectedSinceDateEnable = true;
                    SelectedFromDateEnable = false;
                    SelectedToDateEnable = false;
                }
            }
        }

        /// <summary>
        /// Enables both range pickers. Reloading waits until SelectedFromDate or SelectedToDate
        /// changes.
        /// </summary>
        public bool ButtonFieldCheckedInDateRange {
            get => buttonFieldCheckedInDateRange;

            set {
                buttonFieldCheckedInDateRange = value;
                OnPropertyChanged("ButtonFieldCheckedInDateRange");
                if (ButtonFieldCheckedInDateRange) {
                    SelectedFromDateEnable = true;
                    SelectedToDateEnable = true;
                    SelectedSinceDateEnable = false;
                }
            }
        }

        public string DateRangeOptions {
            get => dateRangeOptions;

            set {
                dateRangeOptions = value;
                OnPropertyChanged("DateRangeOptions");
            }
        }

        public string DisplaySinceDate {
            get => displaySinceDate;

            set {
                displaySinceDate = value;
                OnPropertyChanged("DisplaySinceDate");
            }
        }

        public DateTime SelectedSinceDate {
            get => selectedSinceDate;

            set {
                selectedSinceDate = value;
                OnPropertyChanged("SelectedSinceDate");
                // The range runs from the chosen value as given, without moving it to the start of
                // its day, up to the end of the current day.
                StartDate = SelectedSinceDate;
                EndDate = DateTime.Now.EndOfDay();
                LoadBayMapObslistWithSelection(StartDate, EndDate);
            }
        }
        public DateTime SelectedFromDate {
            get => selectedFromDate;

            set {
                selectedFromDate = value;
                OnPropertyChanged("SelectedFromDate");
                // Both range setters rebuild the same range from the pair. Whichever picker
                // changes, StartDate comes from the from-date and EndDate is the end of the
                // to-date's day.
                StartDate = SelectedFromDate;
                EndDate = SelectedToDate.EndOfDay();
                LoadBayMapObslistWithSelection(StartDate, EndDate);
            }
        }
        public DateTime SelectedToDate {
            get => selectedToDate;

            set {
                selectedToDate = value;
                OnPropertyChanged("SelectedToDate");
                StartDate = SelectedFromDate;
                EndDate = SelectedToDate.EndOfDay();
                LoadBayMapObslistWithSelection(StartDate, EndDate);
            }
        }

        public bool SelectedSinceDateEnable {
            get => selectedSinceDateEnable;

            set {
                selectedSinceDateEnable = value;
                OnPropertyChanged("SelectedSinceDateEnable");
            }
        }

        public bool SelectedFromDateEnable {
            get => selectedFromDateEnable;

            set {
                selectedFromDateEnable = value;
                OnPropertyChanged("SelectedFromDateEnable");
            }
        }

        public bool SelectedToDateEnable {
            get => selectedToDateEnable;

            set {
                selectedToDateEnable = value;
                OnPropertyChanged("SelectedToDateEnable");
            }
        }

        /// <summary>
        /// Switching between most-recent and all maps reloads the list with the current range.
        /// </summary>
        public bool BayMapMostRcnObsChecked {
            get => bayMapMostRcnObsChecked;

            set {
                bayMapMostRcnObsChecked = value;
                OnPropertyChanged("BayMapMostRcnObsChecked");
                LoadBayMapObslistWithSelection(StartDate, EndDate);
            }
        }

        /// <summary>
        /// The command is created on first access and then cached.
        /// </summary>
        public ICommand SelectCommand => selectCommand ?? (selectCommand = new DelegateCommand(SelectCommandPressed));

        /// <summary>
        /// Adds one BayMapReportField per ticked row, linking this report's ID to the row's map ID
        /// in the report's database. Unticked rows are skipped. The window closes afterwards
        /// through CancelCommandPressed.
        /// </summary>
        public void SelectCommandPressed() {//save selected bay maps
            foreach (var selectedBayMap in BayMapObservationLists) {
                if (selectedBayMap.BayMapObsIsSelected == true) {
                    BayMapReportField bayMapReportFieldNew = new BayMapReportField(bayMapReport.DBInfo);

                    bayMapReportFieldNew.BayMapReportID = bayMapReport.BayMapReportID;
                    bayMapReportFieldNew.BayMapID = selectedBayMap.bayMap.BayMapID;
                    bayMapReportFieldNew.Save();
                }
            }

            CancelCommandPressed();//close window
        }

        public ICommand CancelCommand => cancelCommand ?? (cancelCommand = new DelegateCommand(CancelCommandPressed));
        /// <summary>
        /// Used both for Cancel and after saving. It disables the date pickers, then closes the
        /// parent window.
        /// </summary>
        public void CancelCommandPressed() {
            SelectedSinceDateEnable = false;
            SelectedFromDateEnable = false;
            SelectedToDateEnable = false;

            CloseParentWindow();
        }

        /// <summary>
        /// Empties the row list before base disposal.
        /// </summary>
        public override void Dispose() {
            this.ClearBindingList(BayMapObservationLists);
            base.Dispose();
        }
    }
}

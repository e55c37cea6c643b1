/*
 * Drives a dialog that lists scouted swat maps of one farm within a date range and adds the
 * checked ones to a swat map report. One of two setup methods must run first:
 * LoadSwatMapObservations when opened from the add/edit report view model, or
 * LoadSeatMapObsForMainWindow when opened from the main swat maps view. Both store the app, farm
 * and main view model that the rest of the class relies on. The date options and date pickers set
 * StartDate and EndDate and call LoadSwatMapList, which rebuilds SwatMapLists through
 * GenerateMapList. SelectCommandPressed then saves a report field record for each checked row and
 * closes the window. SwatMaplistViewModel is one row of that list.
 */
using DalbeZo.Views.FarmView.SwatMaps.SwatMapMainView;
using CropRecordsClientDB;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows.Input;

namespace DalbeZo.Views.FarmView.SwatMaps.SwatMapAddingNewReport
{
    public class SwatMapAddSwatMapObservationToReportViewModel : ViewModelBase
    {
        /// <summary>
        /// Set by either setup method; SelectCommandPressed reads its navigation state without a
        /// null check.
        /// </summary>
        CropRecordsApp? app;
        /// <summary>
        /// GenerateMapList reads its ObservationMapListInfo for every row, so it must be set before
        /// any list loads.
        /// </summary>
        SwatMaps_ViewModel mainparent_SwatMaps_ViewModel;
        public SwatMap? swatMap;
        public BindingList<SwatMaplistViewModel> SwatMapLists { get; set; } = new BindingList<SwatMaplistViewModel>();
        /// <summary>
        /// Null when the dialog is set up through LoadSeatMapObsForMainWindow; SelectCommandPressed
        /// branches on it to create a new report or add to the main view's current one.
        /// </summary>
        SwatMapAddEditNewReportViewModel? parentSwatMapAddEditNewReportViewModel;
        Farm_Desktop farm1;
        /// <summary>
        /// Written only by LoadSeatMapObsForMainWindow to seed the three date pickers.
        /// </summary>
        private DateTime date;

        #region properties
        private bool mapListDetailVisible;
        public bool MapListDetailVisible
        {
            get => mapListDetailVisible;
            set
            {
                mapListDetailVisible = value;
                OnPropertyChanged(nameof(MapListDetailVisible));
            }
        }

        private bool optionDetailVisible;
        public bool OptionDetailVisible
        {
            get => optionDetailVisible;
            set
            {
                optionDetailVisible = value;
                OnPropertyChanged(nameof(OptionDetailVisible));
            }
        }

        private DateTime startDate;
        public DateTime StartDate
        {
            get => startDate;
            set
            {
                startDate = value;
                OnPropertyChanged(nameof(StartDate));
            }
        }

        private DateTime endDate;
        public DateTime EndDate
        {
            get => endDate;
            set
            {
                endDate = value;
                OnPropertyChanged(nameof(EndDate));
            }
        }


        /// <summary>
        /// Disables all pickers, but it neither changes the dates nor reloads the list.
        /// </summary>
        private bool buttonEmptyReportChecked;
        public bool ButtonEmptyReportChecked
        {
            get => buttonEmptyReportChecked;
            set
            {
                buttonEmptyReportChecked = value;
                OnPropertyChanged(nameof(ButtonEmptyReportChecked));
                // Only the true case acts; setting false just raises the notification and leaves
                // pickers and list as they are.
                if (ButtonEmptyReportChecked == true)
                {
                    SelectedSinceDateEnable = false;
                    SelectedFromDateEnable = false;
                    SelectedToDateEnable = false;
                }
            }
        }

        private bool buttonFieldTodayChecked;
        public bool ButtonFieldTodayChecked
        {
            get => buttonFieldTodayChecked;
            set
            {
                buttonFieldTodayChecked = value;
                OnPropertyChanged(nameof(ButtonFieldTodayChecked));
                if (ButtonFieldTodayChecked == true)
                {
                    SelectedSinceDateEnable = false;
                    SelectedFromDateEnable = false;
                    SelectedToDateEnable = false;

                    // "Today" runs from midnight today to now.
                    StartDate = DateTime.Now.Date;
                    EndDate = DateTime.Now;

                    // LoadSwatMapList reads SwatMapObsChecked to choose between most recent and
                    // all maps.
                    LoadSwatMapList(StartDate, EndDate);
                }
            }
        }

        private bool buttonFieldTodayYesterdayChecked;
        public bool ButtonFieldTodayYesterdayChecked
        {
            get => buttonFieldTodayYesterdayChecked;
            set
            {
                buttonFieldTodayYesterdayChecked = value;
                OnPropertyChanged(nameof(ButtonFieldTodayYesterdayChecked));
                if (ButtonFieldTodayYesterdayChecked == true)
                {
                    SelectedSinceDateEnable = false;
                    SelectedFromDateEnable = false;
                    SelectedToDateEnable = false;

                    // Example: at 10:30 on day D, StartDate becomes midnight of day D-1 and
                    // EndDate 10:30 on D, so yesterday and today so far are covered.
                    DateTime dateTime = DateTime.Now;
                    DateTime dttoday = dateTime.Date;
                    StartDate = dttoday.AddDays(-1);
                    EndDate = DateTime.Now;

                    LoadSwatMapList(StartDate, EndDate);
                }
            }
        }
        private bool buttonFieldCheckedSinceDate;
        public bool ButtonFieldCheckedSinceDate
        {
            get => buttonFieldCheckedSinceDate;
            set
            {
                buttonFieldCheckedSinceDate = value;
                OnPropertyChanged(nameof(ButtonFieldCheckedSinceDate));
                // Only the since picker is enabled and nothing reloads here; the list reloads once
                // a date is picked in SelectedSinceDate.
                if (ButtonFieldCheckedSinceDate == true)
                {
                    SelectedSinceDateEnable = true;
                    SelectedFromDateEnable = false;
                    SelectedToDateEnable = false;

                }
            }
        }

        private bool buttonFieldCheckedInDateRange;
        public bool ButtonFieldCheckedInDateRange
        {
            get => buttonFieldCheckedInDateRange;
            set
            {
                buttonFieldCheckedInDateRange = value;
                OnPropertyChanged(nameof(ButtonFieldCheckedInDateRange));
                // Both range pickers are enabled without a reload; picking either date reloads the
                // list.
                if (ButtonFieldCheckedInDateRange == true)
                {
                    SelectedFromDateEnable = true;
                    SelectedToDateEnable = true;
                    SelectedSinceDateEnable = false;

                }
            }
        }
        private string? displaySinceDate;
        public string? DisplaySinceDate
        {
            get => displaySinceDate;
            set
            {
                displaySinceDate = value; OnPropertyChanged(nameof(DisplaySinceDate));
            }
        }
        private DateTime selectedSinceDate;
        public DateTime SelectedSinceDate
        {
            get => selectedSinceDate;
            // Every write reloads the list from the chosen date up to now, whichever date option
            // is checked.
            set
            {
                selectedSinceDate = value;
                OnPropertyChanged(nameof(SelectedSinceDate));

                StartDate = SelectedSinceDate;
                EndDate = DateTime.Now;

                LoadSwatMapList(StartDate, EndDate);
            }

        }
        private DateTime selectedFromDate;
        public DateTime SelectedFromDate
        {
            get => selectedFromDate;
            // Pairs the new from date with the current to date, passed through
            // CRDateTimeHelper.EndOfDay, and reloads with that range.
            set
            {
                selectedFromDate = value;
                OnPropertyChanged(nameof(SelectedFromDate));

                StartDate = SelectedFromDate;
                EndDate = CropRecordsPCL.Helper.CRDateTimeHelper.EndOfDay(SelectedToDate);

                LoadSwatMapList(StartDate, EndDate);
            }

        }

        private DateTime selectedToDate;
        public DateTime SelectedToDate
        {
            get => selectedToDate;
            // Builds the same range as SelectedFromDate, so changing either picker reloads with
            // both dates.
            set
            {
                selectedToDate = value;
                OnPropertyChanged(nameof(SelectedToDate));

                StartDate = SelectedFromDate;
                EndDate = CropRecordsPCL.Helper.CRDateTimeHelper.EndOfDay(SelectedToDate);

                LoadSwatMapList(StartDate, EndDate);
            }

        }

        /// <summary>
        /// The three enable flags decide which pickers the view allows; each date option sets all
        /// three.
        /// </summary>
        private bool selectedSinceDateEnable;
        public bool SelectedSinceDateEnable
        {
            get => selectedSinceDateEnable;
            set
            {
                selectedSinceDateEnable = value;
                OnPropertyChanged(nameof(SelectedSinceDateEnable));
            }
        }
        private bool selectedFromDateEnable;
        public bool SelectedFromDateEnable
        {
            get => selectedFromDateEnable;
            set
            {
                selectedFromDateEnable = value;
                OnPropertyChanged(nameof(SelectedFromDateEnable));
            }
        }

        private bool selectedToDateEnable;
        public bool SelectedToDateEnable
        {
            get => selectedToDateEnable;
            set
            {
                selectedToDateEnable = value;
                OnPropertyChanged(nameof(SelectedToDateEnable));
            }
        }

        private bool swatMapObsChecked;
        public bool SwatMapObsChecked
        {
            get => swatMapObsChecked;
            set
            {
                swatMapObsChecked = value;
                OnPropertyChanged(nameof(SwatMapObsChecked));

                // Both branches are the same: the toggle takes effect through LoadSwatMapList
                // reading this flag's new value. Each checked date option reloads in turn, and the
                // last one wins. With only the empty report option checked, nothing reloads.
                if (SwatMapObsChecked == true)
                {
                    if (ButtonFieldTodayChecked == true)
                    {
                        StartDate = DateTime.Now.Date;
                        EndDate = DateTime.Now;

                        LoadSwatMapList(StartDate, EndDate);
                    }
                    if (ButtonFieldTodayYesterdayChecked == true)
                    {
                        DateTime dateTime = DateTime.Now;
                        DateTime dttoday = dateTime.Date;
                        StartDate = dttoday.AddDays(-1);
                        EndDate = DateTime.Now;

                        LoadSwatMapList(StartDate, EndDate);
                    }
                    if (ButtonFieldCheckedSinceDate == true)
                    {
                        StartDate = SelectedSinceDate;
                        EndDate = DateTime.Now;

                        LoadSwatMapList(StartDate, EndDate);
                    }
                    if (ButtonFieldCheckedInDateRange == true)
                    {
                        StartDate = SelectedFromDate;
                        EndDate = CropRecordsPCL.Helper.CRDateTimeHelper.EndOfDay(SelectedToDate);

                        LoadSwatMapList(StartDate, EndDate);
                    }
                }
                else
                {
                    if (ButtonFieldTodayChecked == true)
                    {
                        StartDate = DateTime.Now.Date;
                        EndDate = DateTime.Now;

                        LoadSwatMapList(StartDate, EndDate);
                    }
                    if (ButtonFieldTodayYesterdayChecked == true)
                    {
                        DateTime dateTime = DateTime.Now;
                        DateTime dttoday = dateTime.Date;
                        StartDate = dttoday.AddDays(-1);
                        EndDate = DateTime.Now;

                        LoadSwatMapList(StartDate, EndDate);
                    }
                    if (ButtonFieldCheckedSinceDate == true)
                    {
                        StartDate = SelectedSinceDate;
                        EndDate = DateTime.Now;

                        LoadSwatMapList(StartDate, EndDate);
                    }
                    if (ButtonFieldCheckedInDateRange == true)
                    {
                        StartDate = SelectedFromDate;
                        EndDate = CropRecordsPCL.Helper.CRDateTimeHelper.EndOfDay(SelectedToDate);

                        LoadSwatMapList(StartDate, EndDate);
                    }
                }
            }
        }

        #endregion properties
        #region Commands

        #region Select Command
        private ICommand? selectCommand;
        public ICommand SelectCommand => selectCommand ??= new CropRecordsWPF.DelegateCommand(SelectCommandPressed);
        /// <summary>
        /// The app must have been set by a setup method, because dbinfo comes from its navigation
        /// state.
        /// </summary>
        public void SelectCommandPressed()
        {
            DBInfo dbinfo = app.NavigationState.dbinfo;
            if (parentSwatMapAddEditNewReportViewModel != null)
            {
                // The report is saved before the field rows that carry its SwatMapReportID.
                SwatMapReport swatMapReport = new SwatMapReport(dbinfo);
                swatMapReport.FarmID = farm1.FarmID;
                // swatMap is the last map GenerateMapList visited, so the contact comes from the
                // last loaded row, not from a selected one; with no map loaded it is not set.
                if (swatMap != null)
                    swatMapReport.FarmContactID = swatMap.FarmContactID;
                // The report date is stored as local-time ticks of this moment.
                swatMapReport.ReportDateTicks = DateTime.Now.Ticks;
                swatMapReport.Save();

                // Only checked rows are written; rows already in the main view's list start
                // unchecked with a disabled box.
                foreach (SwatMaplistViewModel row in SwatMapLists)
                {
                    if (row.SwatMapIsSelected == true)
                    {
                        var fieldReport = new SwatMapReportField(dbinfo);
                        fieldReport.SwatMapReportID = swatMapReport.SwatMapReportID;
                        fieldReport.SwatMapID = row.swatMap.SwatMapID;

                        fieldReport.Save();
                    }
                }

                // Refreshes the main view's date lists, then loads the new report's observations
                // into it.
                mainparent_SwatMaps_ViewModel.LoadDateLists();

                mainparent_SwatMaps_ViewModel.LoadSwatMapObservationData(swatMapReport);
            }
            else
            {
                foreach (SwatMaplistViewModel row in SwatMapLists)
                {
                    if (row.SwatMapIsSelected == true)
                    {
                        var fieldReport = new SwatMapReportField(dbinfo);
                        // Adds to the main view's current swatMapReport, which must be non-null on
                        // this path.
                        fieldReport.SwatMapReportID = mainparent_SwatMaps_ViewModel.swatMapReport.SwatMapReportID;
                        fieldReport.SwatMapID = row.swatMap.SwatMapID;

                        fieldReport.Save();
                    }
                }

                mainparent_SwatMaps_ViewModel.LoadSwatMapObservationData(mainparent_SwatMaps_ViewModel.swatMapReport);
            }
            // Closing goes through CancelCommandPressed, which also disables the pickers.
            CancelCommandPressed();

        }
        #endregion Select Command
        #region Cancel Command
        private ICommand? cancelCommand;
        public ICommand CancelCommand => cancelCommand ??= new CropRecordsWPF.DelegateCommand(CancelCommandPressed);
        public void CancelCommandPressed()
        {
            SelectedSinceDateEnable = false;
            SelectedFromDateEnable = false;
            SelectedToDateEnable = false;

            CloseParentWindow();
        }
        #endregion Cancel Command


        #endregion

        /// <summary>
        /// Copies the date range from the parent and picks most recent or all maps by the parent's
        /// SwatmapChecked flag rather than this dialog's own. It sorts the rows, then checks the
        /// empty report option, which disables the pickers without reloading. If
        /// OptionDetailVisible is true, SwatMapObsChecked is set as well; that reloads only if
        /// another date option was left checked.
        /// </summary>
        public void LoadSwatMapObservations(CropRecordsApp app, SwatMapAddEditNewReportViewModel parentSwatMapAddEditNewReportViewModel, bool maplistdtvisible, bool optdtlVisible, Farm_Desktop farm1, SwatMaps_ViewModel mainparent_SwatMaps_ViewModel)
        {
            this.app = app;
            this.parentSwatMapAddEditNewReportViewModel = parentSwatMapAddEditNewReportViewModel;
            this.farm1 = farm1;
            this.mainparent_SwatMaps_ViewModel = mainparent_SwatMaps_ViewModel;

            StartDate = parentSwatMapAddEditNewReportViewModel.StartDate;
            EndDate = parentSwatMapAddEditNewReportViewModel.EndDate;
            if (parentSwatMapAddEditNewReportViewModel.SwatmapChecked == true)
            {
                LoadSwatMapListMostRecent(StartDate, EndDate);
            }
            else
            {
                LoadSwatMapListAll(StartDate, EndDate);
            }
            // SwatMapLists is a plain auto property, so replacing it with the sorted copy raises
            // no change notification; lists reloaded later by the date options are not re-sorted.
            LoadSortedSwatMapList();
            ButtonEmptyReportChecked = true;
            ButtonFieldTodayChecked = false;
            OptionDetailVisible = optdtlVisible;
            MapListDetailVisible = maplistdtvisible;
            if (OptionDetailVisible == true)
            {
                SwatMapObsChecked = true;
            }
        }

        /// <summary>
        /// Leaves the parent report view model null, so SelectCommandPressed adds rows to the main
        /// view's current report.
        /// </summary>
        public void LoadSeatMapObsForMainWindow(CropRecordsApp app, SwatMaps_ViewModel mainparentSwatMapsViewModel, bool maplistdtvisible, bool optdtlVisible, Farm_Desktop farm1)
        {
            this.app = app;
            this.mainparent_SwatMaps_ViewModel = mainparentSwatMapsViewModel;
            this.farm1 = farm1;


            // Checking today loads today's maps at once. If OptionDetailVisible is true, setting
            // SwatMapObsChecked reloads today's range with only the most recent maps.
            ButtonFieldTodayChecked = true;
            ButtonFieldTodayYesterdayChecked = false;
            ButtonFieldCheckedSinceDate = false;
            ButtonFieldCheckedInDateRange = false;
            OptionDetailVisible = optdtlVisible;
            MapListDetailVisible = maplistdtvisible;
            if (OptionDetailVisible == true)
            {
                SwatMapObsChecked = true;
            }

            // The pickers are filled through their fields, so today's list stays as loaded.
            date = DateTime.Now.ToUniversalTime();
            selectedSinceDate = date;
            selectedFromDate = date;
            selectedToDate = date;
            OnPropertyChanged(nameof(SelectedSinceDate));
            OnPropertyChanged(nameof(SelectedFromDate));
            OnPropertyChanged(nameof(SelectedToDate));

            // Pickers start disabled until the since or range option is checked.
            SelectedSinceDateEnable = false;
            SelectedFromDateEnable = false;
            SelectedToDateEnable = false;

        }

        /// <summary>
        /// One entry point for every date option and picker, so the most-recent choice follows
        /// SwatMapObsChecked in all of them.
        /// </summary>
        public void LoadSwatMapList(DateTime dt1, DateTime dt2)
        {
            if (SwatMapObsChecked == true)
            {
                LoadSwatMapListMostRecent(dt1, dt2);
            }
            else
            {
                LoadSwatMapListAll(dt1, dt2);
            }
        }

        /// <summary>
        /// Clears first, then expands each ID from Farm_Manager into maps through SwatMap_Manager;
        /// an empty ID list leaves the list empty.
        /// </summary>
        public void LoadSwatMapListMostRecent(DateTime dt1, DateTime dt2)
        {
            SwatMapLists.Clear();

            List<Guid> swatMapList = Farm_Manager.GetMostRecentSwatMapScoutedInDateRange(farm1, dt1, dt2);
            foreach (Guid id in swatMapList)
            {
                List<SwatMap> swatMaps = SwatMap_Manager.SwatMapListsForReport(id, farm1);
                GenerateMapList(swatMaps);
            }

        }

        /// <summary>
        /// Same as LoadSwatMapListMostRecent, but it takes every map scouted in the range.
        /// </summary>
        public void LoadSwatMapListAll(DateTime dt1, DateTime dt2)
        {
            SwatMapLists.Clear();


            List<Guid> swatMapList = Farm_Manager.GetSwatMapsScoutedInDateRange(farm1, dt1, dt2);
            foreach (Guid id in swatMapList)
            {
                List<SwatMap> swatMaps = SwatMap_Manager.SwatMapListsForReport(id, farm1);
                GenerateMapList(swatMaps);
            }
        }

        /// <summary>
        /// Appends without clearing, so callers clear SwatMapLists first. Each pass overwrites
        /// swatMap, leaving it on the last map added.
        /// </summary>
        public void GenerateMapList(List<SwatMap> swatMaps)
        {
            foreach (SwatMap swatMap in swatMaps)
            {
                this.swatMap = swatMap;
                SwatMaplistViewModel swatMaplistViewModel = new();
                swatMaplistViewModel.SwatMapLists(swatMap, this, app, farm1, mainparent_SwatMaps_ViewModel.ObservationMapListInfo);
                SwatMapLists.Add(swatMaplistViewModel);
            }
        }
        public void LoadSortedSwatMapList()
        {
            // Newest creation ticks come first; rows with no map have a null key, which the
            // default comparer ranks lowest, so they sort last.
            List<SwatMaplistViewModel> list = SwatMapLists.OrderByDescending(x => x.swatMap?.DateCreatedTicks).ToList();

            SwatMapLists = new BindingList<SwatMaplistViewModel>(list);
        }

    }

    /// <summary>
    /// One row of the dialog's list, filled by its SwatMapLists method.
    /// </summary>
    public class SwatMaplistViewModel : ViewModelBase
    {
        public SwatMap? swatMap;
        SwatMapAddSwatMapObservationToReportViewModel? swatMapAddSwatMapObservationToReportViewModel;
        CropRecordsApp? app;
        DateTime myDateTime;

        public SwatMaplistViewModel()
        {

        }

        /// <summary>
        /// False for maps already in the report, so their box cannot be ticked.
        /// </summary>
        private bool checkBoxIsEnbable;
        public bool CheckBoxIsEnbable
        {
            get => checkBoxIsEnbable;
            set
            {
                checkBoxIsEnbable = value;
                OnPropertyChanged(nameof(CheckBoxIsEnbable));
            }
        }

        private bool swatMapIsSelected;
        public bool SwatMapIsSelected
        {
            get => swatMapIsSelected;
            set
            {
                swatMapIsSelected = value;
                OnPropertyChanged(nameof(SwatMapIsSelected));
            }
        }

        private string? swatMapField;
        public string? SwatMapField
        {
            get => swatMapField;
            set
            {
                swatMapField = value;
                OnPropertyChanged(nameof(SwatMapField));
            }
        }
        private string? swatMapCrops;
        public string? SwatMapCrops
        {
            get => swatMapCrops;
            set
            {
                swatMapCrops = value;
                OnPropertyChanged(nameof(swatMapCrops));
            }
        }

        private string? swatMapObsDate;
        public string? SwatMapObsDate
        {
            get => swatMapObsDate;
            set
            {
                swatMapObsDate = value;
                OnPropertyChanged(nameof(SwatMapObsDate));
            }
        }

        private string? allReadyExistText;
        public string? AllReadyExistText
        {
            get => allReadyExistText;
            set
            {
                allReadyExistText = value;
                OnPropertyChanged(nameof(AllReadyExistText));
            }
        }

        /// <summary>
        /// A map whose SwatMapID already appears in the main view's observation list starts
        /// unchecked, disabled and labelled as already added. Any other map starts checked, so
        /// Select adds every new map unless the user unticks it.
        /// </summary>
        public void SwatMapLists(SwatMap swatMap, SwatMapAddSwatMapObservationToReportViewModel swatMapAddSwatMapObservationToReportViewModel, CropRecordsApp app, Farm_Desktop farm1, BindingList<SwatMapMainView.SwatMapObservationDataListViewModel> ItemLists)
        {
            this.swatMap = swatMap;
            this.swatMapAddSwatMapObservationToReportViewModel = swatMapAddSwatMapObservationToReportViewModel;
            this.app = app;


            if (ItemLists.Any(p => p.SwatMapID == swatMap.SwatMapID))
            {
                SwatMapIsSelected = false;
                CheckBoxIsEnbable = false;
                AllReadyExistText = "Already added";
            }
            else
            {
                SwatMapIsSelected = true;
                CheckBoxIsEnbable = true;
            }



            SetRestofSwatMapData(farm1, swatMap);
        }

        public void SetRestofSwatMapData(Farm_Desktop farm1, SwatMap swatMap)
        {
            // Scans all fields for the map's FieldID; with no match SwatMapField keeps its old
            // value, and with several matches the last one wins.
            foreach (Field field in farm1.Fields())
            {
                if (field.FieldID == swatMap.FieldID)
                {
                    SwatMapField = field.FieldName;
                }
            }
            // The map's CropPlanting must be non-null here.
            SwatMapCrops = swatMap.CropPlanting.CropsAndVarietiesPlantedString();
            // DateCreatedTicks is read back as DateTime ticks and kept in myDateTime.
            long ticks = swatMap.DateCreatedTicks;
            DateTime myDateTime = new DateTime(ticks);
            this.myDateTime = myDateTime;
            // The display string is "MMM dd yyyy". The list is sorted by the creation ticks, not
            // by this string.
            SwatMapObsDate = myDateTime.ToString("MMM dd yyyy");
        }
    }
}

/*
 * Backs a window that lists a farm's VR zone observations for a chosen date range and links the
 * ticked ones to a VR zone report. LoadVRZoneObservationForMainWindow must run first. It stores
 * the report, its DBInfo, its farm and the links already on the report, sets every date to now and
 * builds the list once. After that, each date-mode flag and date setter rewrites StartDate and
 * EndDate and calls LoadVRZoneObservationsList. That method rebuilds one row view model per
 * observation found and marks rows whose observation is already linked. AddCommand saves a link
 * for every selected row and then closes the window.
 */
using CropRecordsClientDB;
using CropRecordsPCL.Helper;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows.Input;
using CropRecordsWPF;

namespace DalbeZo.Views.Reports.VRZoneReportsWPF
{
    public class VRZoneReportAddObservations_ViewModel : ViewModelBase
    {
        private DBInfo dbinfo;
        private ClientDeviceUser clientDeviceUser;
        private VRZoneReport vrZoneReport;
        private Farm_Desktop farm1;
        /// <summary>
        /// Links already on the report, loaded only in LoadVRZoneObservationForMainWindow. They are
        /// used only to flag rows that are already in the report, and they are not reloaded after
        /// AddCommand saves new links.
        /// </summary>
        private List<VRZoneReportObservation> vrZoneReportObservations = new List<VRZoneReportObservation>();

        public override Type WPFViewType()
        {
            return typeof(VRZoneReportAddObservations_View);
        }


        /// <summary>
        /// Query range read by LoadVRZoneObservationsList; the mode flags and date pickers below
        /// all work by rewriting these two values.
        /// </summary>
        private DateTime startDate;
        private DateTime endDate;
        private bool checkedTodayOrYesterday;
        private bool checkedSinceDate;
        private bool checkedInDateRange;

        private DateTime selectedSinceDate;
        private DateTime selectedFromDate;
        private DateTime selectedToDate;

        /// <summary>
        /// These defaults are set on the fields, so no setter logic runs at construction; the first
        /// range and list come from LoadVRZoneObservationForMainWindow.
        /// </summary>
        private bool checkedToday = true;
        private bool onlyMostRecentObservation = true;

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

        public bool CheckedToday
        {
            get { return checkedToday; }
            set
            {
                checkedToday = value;
                OnPropertyChanged("CheckedToday");
                // Only switching the flag on changes the range; clearing it just stores false.
                // Start and end are both the current time, so both fall on the same day.
                if (checkedToday)
                {
                    DateTime now = DateTime.Now;
                    StartDate = now;
                    EndDate = now;
                    LoadVRZoneObservationsList();
                }
            }
        }
        public bool CheckedTodayOrYesterday
        {
            get { return checkedTodayOrYesterday; }
            set
            {
                checkedTodayOrYesterday = value;
                OnPropertyChanged("CheckedTodayOrYesterday");
                if (checkedTodayOrYesterday)
                {
                    DateTime now = DateTime.Now;
                    // Start moves back one day, so the range runs from yesterday through today.
                    StartDate = now.AddDays(-1);
                    EndDate = now;
                    LoadVRZoneObservationsList();
                }
            }
        }

        public bool CheckedSinceDate
        {
            get { return checkedSinceDate; }
            set
            {
                // Unlike the two flags above, this applies the since-date range and reloads
                // whether the flag is being set or cleared.
                checkedSinceDate = value;
                OnPropertyChanged("CheckedSinceDate");
                StartDate = selectedSinceDate;
                EndDate = DateTime.Now;
                LoadVRZoneObservationsList();
            }
        }
        public bool CheckedInDateRange
        {
            get { return checkedInDateRange; }
            set
            {
                checkedInDateRange = value;
                OnPropertyChanged("CheckedInDateRange");
                StartDate = SelectedFromDate;
                EndDate = SelectedToDate;
                LoadVRZoneObservationsList();
            }
        }


        public DateTime SelectedSinceDate
        {
            get { return selectedSinceDate; }
            set
            {
                // Picking a since date applies its range and reloads at once, whatever mode flag
                // is currently set.
                selectedSinceDate = value;
                OnPropertyChanged("SelectedSinceDate");
                StartDate = selectedSinceDate;
                EndDate = DateTime.Now;
                LoadVRZoneObservationsList();
            }
        }
        public DateTime SelectedFromDate
        {
            get { return selectedFromDate; }
            set
            {
                selectedFromDate = value;
                OnPropertyChanged("SelectedFromDate");
                // From and To are always applied as a pair, so changing either one rebuilds the
                // range from both current values and reloads.
                StartDate = SelectedFromDate;
                EndDate = SelectedToDate;
                LoadVRZoneObservationsList();
            }
        }

        public DateTime SelectedToDate
        {
            get { return selectedToDate; }
            set
            {
                selectedToDate = value;
                OnPropertyChanged("SelectedToDate");
                StartDate = SelectedFromDate;
                EndDate = SelectedToDate;
                LoadVRZoneObservationsList();
            }
        }

        public bool OnlyMostRecentObservation
        {
            get { return onlyMostRecentObservation; }
            set
            {
                onlyMostRecentObservation = value;
                OnPropertyChanged("OnlyMostRecentObservation");
                // Switches which query LoadVRZoneObservationsList runs, then reloads with the
                // current range.
                LoadVRZoneObservationsList();
            }
        }
        /// <summary>
        /// A BindingList, so the bound view sees each Clear and Add during a reload.
        /// </summary>
        public BindingList<VRZoneReportAddObservations_ObservationRow_ViewModel> VRZoneObservationLists { get; set; } = new BindingList<VRZoneReportAddObservations_ObservationRow_ViewModel>();

        public VRZoneReportAddObservations_ViewModel()
        {
        }
        /// <summary>
        /// Must be called before any reload, because farm1, dbinfo and the existing links set here
        /// are all read by LoadVRZoneObservationsList.
        /// </summary>
        public void LoadVRZoneObservationForMainWindow(CropRecordsApp app, ClientDeviceUser clientDeviceUser, VRZoneReport vrZoneReport)
        {
            this.App = app;
            dbinfo = vrZoneReport.DBInfo;
            this.clientDeviceUser = clientDeviceUser;
            this.vrZoneReport = vrZoneReport;
            vrZoneReportObservations = VRZoneReport_Manager.VRZoneReportObservations(vrZoneReport);

            farm1 = vrZoneReport.Farm;

            // The backing fields are written directly and notified by hand because each Selected…
            // setter triggers its own reload; this way the list loads once, at the end.
            DateTime now = DateTime.Now;
            startDate = now;
            endDate = now;
            selectedSinceDate = now;
            selectedFromDate = now;
            selectedToDate = now;

            RaisePropertyChanged("StartDate");
            RaisePropertyChanged("EndDate");
            RaisePropertyChanged("SelectedSinceDate");
            RaisePropertyChanged("SelectedFromDate");
            RaisePropertyChanged("SelectedToDate");

            LoadVRZoneObservationsList();
        }

        public void LoadVRZoneObservationsList()
        {
            // Clearing first makes every call a full replacement of the rows rather than an
            // append.
            VRZoneObservationLists.Clear();
            if (onlyMostRecentObservation)
            {
                // One row per crop planting returned for the range, showing that planting's most
                // recent observation.
                foreach (CropPlanting cropPlanting in Farm_Manager.GetCropPlantingsCheckedForVRZonesInDateRange(farm1, StartDate.StartOfDayUTC(), EndDate.EndOfDayUTC()))
                {
                    VRZoneObservation vrZoneObservation = cropPlanting.MostRecentVRZoneObservation();
                    // Linear scan of the report's existing links by observation ID; the result is
                    // handed to the row so it knows the observation is already linked.
                    bool observationExistsInCurrentReport = vrZoneReportObservations.Any(t => t.VRZoneObservationID == vrZoneObservation.VRZoneObservationID);

                    VRZoneReportAddObservations_ObservationRow_ViewModel viewModel = new VRZoneReportAddObservations_ObservationRow_ViewModel();
                    viewModel.LoadVRZoneObservation(vrZoneObservation, observationExistsInCurrentReport);

                    VRZoneObservationLists.Add(viewModel);
                }

            }
            else
            {
                // In this branch there is one row per observation ID scouted in the range, and
                // each ID is loaded into a VRZoneObservation through the report's DBInfo.
                foreach (Guid vrZoneObservationID in Farm_Manager.GetVRZoneObservationsScoutedInDateRange(farm1, StartDate.StartOfDayUTC(), EndDate.EndOfDayUTC()))
                {
                    VRZoneObservation vrZoneObservation = new VRZoneObservation(dbinfo, vrZoneObservationID);
                    bool observationExistsInCurrentReport = vrZoneReportObservations.Any(t => t.VRZoneObservationID == vrZoneObservation.VRZoneObservationID);

                    VRZoneReportAddObservations_ObservationRow_ViewModel viewModel = new VRZoneReportAddObservations_ObservationRow_ViewModel();
                    viewModel.LoadVRZoneObservation(vrZoneObservation, observationExistsInCurrentReport);

                    VRZoneObservationLists.Add(viewModel);
                }
            }
        }

        public ICommand AddCommand
        {
            get
            {
                // A new command object is built on each get. Every row with IsSelected set gets a
                // new link record tying this report to the row's observation, field and crop
                // planting, and each link is saved one at a time.
                return new DelegateCommand(async delegate
                {

                    foreach (VRZoneReportAddObservations_ObservationRow_ViewModel viewModel in VRZoneObservationLists)
                    {
                        if (viewModel.IsSelected)
                        {
                            //create new vrzonereportobservation
                            var vrZoneReportObservation = new VRZoneReportObservation(dbinfo)
                            {
                                VRZoneReportID = vrZoneReport.VRZoneReportID,
                                VRZoneObservationID = viewModel.vrZoneObservation.VRZoneObservationID,
                                FieldID = viewModel.vrZoneObservation.FieldID,
                                CropPlantingID = viewModel.vrZoneObservation.CropPlantingID
                            };

                            vrZoneReportObservation.Save();
                        }
                    }

                    // The window closes only after all selected links have been saved.
                    CloseParentWindow();
                });
            }
        }

        public ICommand CancelCommand
        {
            get
            {
                return new DelegateCommand(async delegate
                {
                    // Closes the window without saving anything.
                    CloseParentWindow();
                });
            }
        }


        public override void Dispose()
        {
            // The rows are cleared through ClearBindingList before base disposal.
            ViewModelBase_Manager.ClearBindingList(VRZoneObservationLists);
            base.Dispose();
        }

    }
}

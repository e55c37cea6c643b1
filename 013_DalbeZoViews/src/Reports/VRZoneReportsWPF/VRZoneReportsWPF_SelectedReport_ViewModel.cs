/*
 * Drives the detail pane for one VR zone report. The constructor receives the app, user, report
 * loader and report launcher. SetApp then supplies the farm and report, and
 * VRZoneReportObservationData fills the header text and one child row per linked observation.
 * Edits to the description are saved straight back to the report. Commands open the
 * add-observations window, delete the report after confirmation, or build and print the report on
 * a background task. A weak subscription to the app's notification source keeps the rows in step
 * when links for this report are created or destroyed.
 */
using CropRecordsClientDB;
using CropRecordsPCL;
using CropRecordsPCL.Helper;
using CropRecordsPCL.Reports;
using CropRecordsWPF;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Input;

namespace DalbeZo.Views.Reports.VRZoneReportsWPF
{
    /// <summary>
    /// SetApp must run before commands or events are handled, because _vrZoneReport, _farm1 and
    /// _dbinfo are assigned only there.
    /// </summary>
    [SRDITransient]
    public class VRZoneReportsWPF_SelectedReport_ViewModel : ViewModelBase
    {
        private Farm_Desktop _farm1;
        private ClientDeviceUser _clientDeviceUser;
        private readonly VRZoneReportLoader _vrZoneReportLoader;
        private readonly ReportsLauncher _reportsLauncher;

        public override Type WPFViewType() { return typeof(VRZoneReportsWPF_View); }

        private DBInfo _dbinfo;
        public VRZoneReport _vrZoneReport;

        private string _selectedReportDate;
        public string SelectedReportDate
        {
            get { return _selectedReportDate; }
            set
            {
                _selectedReportDate = value;
                RaisePropertyChanged("SelectedReportDate");
            }
        }

        private string _createdBy;
        public string CreatedBy
        {
            get { return _createdBy; }
            set
            {
                _createdBy = value;
                RaisePropertyChanged("CreatedBy");
            }
        }

        private string _selectedReportDescription;
        public string SelectedReportDescription
        {
            get { return _selectedReportDescription; }
            set
            {
                // This saves only when the value differs from both the backing field and the
                // report's current Description, and only once a report is set. A rebinding of the
                // same text therefore causes no write.
                if (_selectedReportDescription != value)
                {
                    _selectedReportDescription = value;
                    OnPropertyChanged("SelectedReportDescription");

                    if (_vrZoneReport != null)
                    {
                        if (_vrZoneReport.Description != SelectedReportDescription)
                        {
                            _vrZoneReport.Description = SelectedReportDescription;
                            _vrZoneReport.Save();
                        }
                    }
                }
            }
        }

        public BindingList<VRZoneReportsWPF_SelectedReport_Observation_ViewModel> ObservationMapListInfo { get; set; } = new BindingList<VRZoneReportsWPF_SelectedReport_Observation_ViewModel>();

        public VRZoneReportsWPF_SelectedReport_ViewModel(CropRecordsApp app, ClientDeviceUser clientDeviceUser,
            VRZoneReportLoader vrZoneReportLoader,
            ReportsLauncher reportsLauncher)
        {
            this.App = app;
            _clientDeviceUser = clientDeviceUser;
            _vrZoneReportLoader = vrZoneReportLoader;
            _reportsLauncher = reportsLauncher;
        }

        public void SetApp(Farm_Desktop farm1, VRZoneReport vrZoneReport)
        {
            _farm1 = farm1;
            _dbinfo = farm1.DBInfo;
            _vrZoneReport = vrZoneReport;
            VRZoneReportObservationData(vrZoneReport);
        }
        /// <summary>
        /// Loading writes the backing fields directly and raises notifications by hand, so showing
        /// a report never goes through the description setter and never triggers a Save.
        /// </summary>
        public void VRZoneReportObservationData(VRZoneReport vrzonereport)
        {
            _vrZoneReport = vrzonereport;

            _selectedReportDate = vrzonereport.ReportDate.ToString("MMM dd, yyyy");
            RaisePropertyChanged("SelectedReportDate");

            // If FarmContact or its Contact is null, CreatedBy falls back to an empty string
            // instead of throwing.
            _createdBy = vrzonereport.FarmContact?.Contact?.FullName ?? "";
            RaisePropertyChanged("CreatedBy");

            _selectedReportDescription = vrzonereport.Description;
            RaisePropertyChanged("SelectedReportDescription");

            // The rows are replaced rather than appended, so calling this again for a report
            // rebuilds the list from the stored links.
            ObservationMapListInfo.Clear();

            foreach (var vrzoneobs in VRZoneReport_Manager.VRZoneReportObservations(vrzonereport))
            {
                var viewModel = new VRZoneReportsWPF_SelectedReport_Observation_ViewModel();
                viewModel.SetVRZoneReportDetail(vrzonereport, _farm1, vrzoneobs);
                ObservationMapListInfo.Add(viewModel);
            }
        }
        /// <summary>
        /// Removes the given row instance.
        /// </summary>
        public void RemoveChildViewModel(VRZoneReportsWPF_SelectedReport_Observation_ViewModel vrZoneReportObservationDataListViewModel)
        {
            ObservationMapListInfo.Remove(vrZoneReportObservationDataListViewModel);
        }

        #region Commands
        public ICommand AddVRZoneObsPressed
        {
            get
            {
                return new DelegateCommand(async delegate
                {
                    // A fresh add-observations view model is built for each press and loaded with
                    // the current report. This command does not change the list; new rows appear
                    // only through the Create events handled below.
                    VRZoneReportAddObservations_ViewModel viewModel = new VRZoneReportAddObservations_ViewModel();
                    viewModel.LoadVRZoneObservationForMainWindow(App, _clientDeviceUser, _vrZoneReport);
                    App.DisplayWPFWindow(TabbedView, "Add VR Zone Observations", ResizeMode.CanResizeWithGrip, new VRZoneReportAddObservations_View(), viewModel, 700, 700);
                });
            }
        }

        public ICommand DeleteReportCommand
        {
            get
            {
                return new DelegateCommand(async delegate
                {
                    // After confirmation the report is deleted. This pane's fields and rows are
                    // not changed here.
                    if (MessageBox.Show("Are you sure you want to delete!!!", "Confirmation", MessageBoxButton.YesNo) == MessageBoxResult.Yes)
                    {
                        _vrZoneReport.Delete();
                    }
                });
            }
        }

        /// <summary>
        /// True for as long as the background print task runs; it is set from that task's thread.
        /// </summary>
        private bool isPrinting;
        public bool IsPrinting
        {
            get { return isPrinting; }
            set
            {
                isPrinting = value;
                RaisePropertyChanged("IsPrinting");
            }
        }

        public ICommand PrintCommand
        {
            get
            {
                return new DelegateCommand(async delegate
                {
                    // The Task.Run is not awaited, so the command returns at once. The finally
                    // block resets IsPrinting even if loading or launching the report throws.
                    Task.Run(() =>
                    {
                        try
                        {
                            IsPrinting = true;
                            // Printing needs a report that exists in the database and at least one
                            // row. A null or unsaved report does nothing, while an empty list
                            // shows a message instead.
                            if (_vrZoneReport is not null && _vrZoneReport.ExistsInDatabase)
                            {
                                if (ObservationMapListInfo.Count > 0)
                                {
                                    VRZoneReportXML reportXML = _vrZoneReportLoader.LoadReport(_vrZoneReport);
                                    _reportsLauncher.PrintAndLaunchPDF(reportXML);
                                }
                                else
                                {
                                    MessageBox.Show("The report has no observations!", "Cannot Print.", MessageBoxButton.OK);
                                }
                            }
                        }
                        finally
                        {
                            IsPrinting = false;
                        }
                    });
                });
            }
        }

        #endregion

        public override void SubscribeEvents()
        {
            // The handler is added only when not already subscribed, so repeated calls don't
            // register it twice. WeakEventManager keeps the notification source from holding this
            // view model alive.
            if (!SubscribedToEvents)
            {
                WeakEventManager<CREventSource, VRZoneReportObservation_EventArgs>.AddHandler(App.crNotificationSource, "VRZoneReportObservation_Event", On_VRZoneReportObservation_Event);
            }

            base.SubscribeEvents();
        }

        public override void UnsubscribeEvents()
        {
            if (SubscribedToEvents)
            {
                WeakEventManager<CREventSource, VRZoneReportObservation_EventArgs>.RemoveHandler(App.crNotificationSource, "VRZoneReportObservation_Event", On_VRZoneReportObservation_Event);
            }

            base.UnsubscribeEvents();
        }
        private void On_VRZoneReportObservation_Event(object sender, VRZoneReportObservation_EventArgs e)
        {
            // Events for other reports are ignored. This line reads _vrZoneReport without a null
            // check, so SetApp must have run before any event arrives.
            if (e.VRZoneReportID == _vrZoneReport.VRZoneReportID)
            {
                if (e.EventTypeVerb == CREventTypeVerb.Create)
                {
                    // The new link is loaded by its ID through the farm's DBInfo and appended as a
                    // row.
                    VRZoneReportObservation vrZoneReportObservation = new VRZoneReportObservation(_dbinfo, e.VRZoneReportObservationID);
                    VRZoneReportsWPF_SelectedReport_Observation_ViewModel viewModel = new VRZoneReportsWPF_SelectedReport_Observation_ViewModel();
                    viewModel.SetVRZoneReportDetail(_vrZoneReport, _farm1, vrZoneReportObservation);
                    ObservationMapListInfo.Add(viewModel);
                }
                else if (e.EventTypeVerb == CREventTypeVerb.Update)
                {

                }
                else if (e.EventTypeVerb == CREventTypeVerb.Destroy)
                {
                    // Each row's ID is its link ID, the same kind of ID passed here, so the
                    // destroyed link's row can be found and removed. Update events change nothing.
                    ViewModelBase_Manager.RemoveMatchingItems(ObservationMapListInfo, e.VRZoneReportObservationID);
                }
            }
        }
        public override void Dispose()
        {
            // The rows are cleared through ClearBindingList before base disposal.
            ViewModelBase_Manager.ClearBindingList(ObservationMapListInfo);
            base.Dispose();
        }
    }
}

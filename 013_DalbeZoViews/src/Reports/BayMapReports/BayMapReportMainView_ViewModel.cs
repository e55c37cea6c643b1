/*
 * Drives the bay map report screen: a list of the farm's saved reports and a detail pane for the
 * report that is picked. SetApp must be called first; it stores the farm and fills the list.
 * Picking a row or adding a report calls LoadBayMap, which disposes the previous detail view
 * model, resolves a fresh one from the service provider and points it at the report. Report events
 * for this farm keep the list in step: creates are inserted at the top, updates reload the
 * matching rows, and destroys remove and dispose them.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using CropRecordsWPF;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows;
using CropRecordsClientDB;
using DalbeZo.Views.Reports.BayMapReports.BayMapReportMainViews;
using CropRecordsPCL.Models;
using System.Threading.Tasks;
using Microsoft.Extensions.DependencyInjection;
using CropRecordsPCL;

namespace DalbeZo.Views.Reports.BayMapReports
{
    [SRDITransient]
    public class BayMapReportMainView_ViewModel : ViewModelBase
    {
        private Farm_Desktop farm1;
        /// <summary>
        /// The report last passed to LoadBayMap; the delete command acts on it.
        /// </summary>
        public BayMapReport bayMapReport;
        private ClientDeviceUser _clientDeviceUser;
        private readonly IServiceProvider _serviceProvider;
        public override Type WPFViewType()
        {
            return typeof(BayMapReportMainView_View);
        }

        /// <summary>
        /// Replaced each time a report is picked; the old instance is disposed before the new one
        /// is assigned.
        /// </summary>
        private BayMapReportMainView_Report_ViewModel selectedReport;
        public BayMapReportMainView_Report_ViewModel SelectedReport
        {
            get { return selectedReport; }
            set
            {
                selectedReport = value;
                base.RaisePropertyChanged("SelectedReport");
            }
        }
        /// <summary>
        /// Rows created by events are inserted at index 0, while the initial load keeps the order
        /// the manager returns.
        /// </summary>
        public BindingList<BayMapReportDateListViewModel> BayMapReportDateList { get; set; } = new BindingList<BayMapReportDateListViewModel>();

        public BayMapReportMainView_ViewModel(CropRecordsApp _App, ClientDeviceUser clientDeviceUser, IServiceProvider serviceProvider)
        {
            // The header text is fixed here; farm data arrives later through SetApp.
            HeaderText = "Bay Map Report";
            App = _App;
            _clientDeviceUser = clientDeviceUser;
            _serviceProvider = serviceProvider;
        }

        public void SetApp(Farm_Desktop farm1)
        {
            this.farm1 = farm1;
            LoadHistoricalReports();
        }

        private void LoadHistoricalReports()
        {
            // Cleared first so that calling SetApp again does not duplicate rows.
            BayMapReportDateList.Clear();
            foreach (BayMapReport bayMapReport in Farm_Manager.GetAllBayMapReports(farm1))
            {
                AddToHistoryList(bayMapReport, false);
            }
        }


        private void AddToHistoryList(BayMapReport bayMapReport, bool addAtBeginning)
        {
            // Each row holds its own report and formats itself through LoadDateInfo.
            BayMapReportDateListViewModel historicalReport = new BayMapReportDateListViewModel();
            historicalReport.LoadDateInfo(bayMapReport);
            if (addAtBeginning)
            {
                BayMapReportDateList.Insert(0, historicalReport);
            }
            else
            {
                BayMapReportDateList.Add(historicalReport);
            }
        }

        private void LoadBayMap(BayMapReport bayMapReport, bool openAddFieldsScreen)
        {
            this.bayMapReport = bayMapReport;
            if (SelectedReport != null)
            {
                // Disposing first clears the old detail pane's observation rows through its
                // Dispose.
                SelectedReport.Dispose();
            }
            // A new detail view model is resolved for each report; GetRequiredService throws
            // rather than returning null if none is registered.
            SelectedReport = _serviceProvider.GetRequiredService<BayMapReportMainView_Report_ViewModel>();
            SelectedReport.SetBayMapReport(farm1, bayMapReport);
            // Because of that, this is true whenever execution gets this far.
            SelectedReportVisible = (SelectedReport != null);

            // Only a newly created report opens the add window at once; picking from the list
            // passes false.
            if (openAddFieldsScreen)
            {
                SelectedReport.AddObservationsAction();
            }
        }

        private bool selectedReportVisible;
        public bool SelectedReportVisible
        {
            get { return selectedReportVisible; }
            set { selectedReportVisible = value; OnPropertyChanged("SelectedReportVisible"); }
        }

        public ICommand AddReportCommand
        {
            get
            {
                // A new command object is built on each read of the property.
                return new DelegateCommand(
                    async () =>
                    {
                        
                        // The new report gets the farm and the current contact and is saved before
                        // the detail pane is loaded with it.
                        BayMapReport bayMapReport = new BayMapReport(farm1.DBInfo);
                        bayMapReport.FarmID = farm1.FarmID;
                        bayMapReport.FarmContactID = App.NavigationState.FarmContactID;

                        bayMapReport.Save();

                        LoadBayMap(bayMapReport, true);
                    }
                );
            }
        }

        public ICommand DeleteButtonCommand
        {
            get
            {
                return new DelegateCommand(
                    async () =>
                    {
                        var result = MessageBox.Show("Are you sure you want to delete!!!", "Confirmation", MessageBoxButton.YesNo);
                        if (result == MessageBoxResult.Yes)
                        {
                            // This deletes the report last loaded into the detail pane, not a row
                            // passed in; the list row goes when the destroy event arrives.
                            bayMapReport.Delete();
                        }
                    }
                );
            }
        }

        public override void SubscribeEvents()
        {
            if (SubscribedToEvents == false)
            {
                // Only report-level events are handled here; field events are handled by the
                // detail view model.
                WeakEventManager<CREventSource, BayMapReport_EventArgs>.AddHandler(App.crNotificationSource, "BayMapReport_Event", On_BayMapReport_Event);
            }
            base.SubscribeEvents();
        }

        public override void UnsubscribeEvents()
        {
            if (SubscribedToEvents == true)
            {
                WeakEventManager<CREventSource, BayMapReport_EventArgs>.RemoveHandler(App.crNotificationSource, "BayMapReport_Event", On_BayMapReport_Event);
            }
            base.UnsubscribeEvents();
        }

        private void On_BayMapReport_Event(System.Object Source, BayMapReport_EventArgs args)
        {
            
            // Events for other farms are ignored.
            if (args.FarmID == farm1.FarmID)
            {

                if (args.EventTypeVerb == CREventTypeVerb.Destroy)
                {
                    RemoveFromHistoryList(args.BayMapReportID);
                }
                else if (args.EventTypeVerb == CREventTypeVerb.Create)
                {
                    // A created report is read back by ID and placed at the top of the list.
                    BayMapReport bayMapReport = new BayMapReport(farm1.DBInfo, args.BayMapReportID);
                    AddToHistoryList(bayMapReport, true);
                }
                else if (args.EventTypeVerb == CREventTypeVerb.Update)
                {
                    UpdateHistoryList(args.BayMapReportID);
                }

            }
        }

        /// <summary>
        /// Every row with the ID is reloaded, so a changed description or date shows without
        /// rebuilding the list.
        /// </summary>
        protected void UpdateHistoryList(Guid rowID)
        {
            foreach (var historyRow in BayMapReportDateList)
            {
                if (historyRow.BayMapReportID == rowID)
                {
                    historyRow.Reload();
                }
            }
        }

        protected void RemoveFromHistoryList(Guid rowID)
        {
            // Matches are collected before removal, because changing the BindingList while
            // enumerating it throws; removed rows are then disposed.
            List<BayMapReportDateListViewModel> itemsToRemove = new List<BayMapReportDateListViewModel>();

            foreach (var historyRow in BayMapReportDateList)
            {
                if (historyRow.BayMapReportID == rowID)
                {
                    itemsToRemove.Add(historyRow);
                }
            }
            foreach (var itemToRemove in itemsToRemove)
            {
                BayMapReportDateList.Remove(itemToRemove);
                itemToRemove.Dispose();
            }
        }

        private RelayCommand<BayMapReportDateListViewModel> reportSelectedCommand;
        public RelayCommand<BayMapReportDateListViewModel> ReportSelectedCommand
        {
            get
            {
                // Built once; each run loads the passed row's report without opening the add
                // window.
                return reportSelectedCommand ?? (reportSelectedCommand = new RelayCommand<BayMapReportDateListViewModel>(param => ReportSelectedAction(param)));
            }
        }

        private async Task ReportSelectedAction(BayMapReportDateListViewModel bayMapReportDateListViewModel)
        {
            LoadBayMap(bayMapReportDateListViewModel.bayMapReport, false);
        }

    }
}

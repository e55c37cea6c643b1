/*
 * Drives the detail pane for one bay map report: creator and date text, an editable description,
 * the list of bay map observations linked to the report, a command to add more and a command to
 * print. SetBayMapReport must run first; it stores the farm and report that every other member
 * uses and fills the observation list from the report's saved fields. After that, the list follows
 * the database through notification events: a create event for a field of this report adds a row
 * and a destroy event removes one, so row deletes show up here without a reload. Editing the
 * description saves the report at once.
 */
using CropRecordsPCL;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows;
using System.Windows.Input;
using DalbeZo.Views.MainWPF.TabbedView;
using CropRecordsClientDB;
using DalbeZo.Views.Reports.BayMapReports.BayMapAddObservationToReport;
using CropRecordsPCL.Models;
using CropRecordsPCL.Reports;
using CropRecordsWPF;
using System.Threading.Tasks;


namespace DalbeZo.Views.Reports.BayMapReports
{
    [SRDITransient]
    public class BayMapReportMainView_Report_ViewModel : ViewModelBase
    {
        /// <summary>
        /// One row per report field; rows are added by SetBayMapReport and the field event handler,
        /// and disposed when an event removes them.
        /// </summary>
        public BindingList<BayMapObservationDataListViewModel> ObservationMapListInfo { get; set; } = new BindingList<BayMapObservationDataListViewModel>();
        /// <summary>
        /// Both services are injected and used only by PrintAction.
        /// </summary>
        private readonly BayMapReportXMLLoader _bayMapReportXmlLoader;
        private readonly ReportsLauncher _reportsLauncher;
        
        private Farm_Desktop farm1;
        public BayMapReport bayMapReport;
        private ClientDeviceUser clientDeviceUser;

        /// <summary>
        /// The farm and report are not known yet, so SetBayMapReport has to follow before any
        /// command or event handler runs.
        /// </summary>
        public BayMapReportMainView_Report_ViewModel(CropRecordsApp _App, ClientDeviceUser clientDeviceUser, BayMapReportXMLLoader bayMapReportXmlLoader, ReportsLauncher reportsLauncher)
        {
            App = _App;
            this.clientDeviceUser = clientDeviceUser;
            _bayMapReportXmlLoader = bayMapReportXmlLoader;
            _reportsLauncher = reportsLauncher;
        }

        public void SetBayMapReport(Farm_Desktop farm1, BayMapReport bayMapReport)
        {
            this.farm1 = farm1;
            // Both load-grid flags are cleared each time a report is shown.
            ReportLoadGridEnable = false;
            ReportLoadGridVisible = false;
            this.bayMapReport = bayMapReport;
            FarmContact farmContact =  bayMapReport.FarmContact;
            // Backing fields are written directly, with change notices raised by hand, so property
            // setters are bypassed during loading.
            createdby =  farmContact.Contact.FullName;
            base.RaisePropertyChanged("CreatedBy");
                        
            // Stored ticks are UTC; they are converted to the farm's local time and shown as
            // abbreviated month, unpadded day and year, with no weekday.
            this.selectedReportDate = IFarm_Manager.ToFarmLocalTime(new DateTime(bayMapReport.ReportDateTicks, DateTimeKind.Utc), farm1).ToString("MMM d, yyyy");
            base.RaisePropertyChanged("SelectedReportDate");

            // Writing the field rather than the property skips the setter's compare-and-save step.
            this.selectedReportDescription = bayMapReport.Description;
            base.RaisePropertyChanged("SelectedReportDescription");
            // Cleared first so that loading another report does not mix rows from the previous
            // one.
            ObservationMapListInfo.Clear();
            foreach (BayMapReportField bayMapReportField in BayMapReport_Manager.BayMapReportFields(bayMapReport, false))
            {
                AddToObsHistoryList(bayMapReportField);
            }
        }

        private void AddToObsHistoryList(BayMapReportField bayMapReportField)
        {
            // Each row builds its own BayMap from the farm's database info and the field's map ID.
            BayMapObservationDataListViewModel thisListItem = new BayMapObservationDataListViewModel();
            thisListItem.SetBayMapReportDetail(bayMapReport,farm1, bayMapReportField);
            ObservationMapListInfo.Add(thisListItem);
   
                
        }
        

        private bool reportLoadGridVisible;
        public bool ReportLoadGridVisible
        {
            get { return reportLoadGridVisible; }
            set { reportLoadGridVisible = value; OnPropertyChanged("ReportLoadGridVisible"); }
        }

       
        private bool isPrinting;
        /// <summary>
        /// True while the print task runs; it is set and cleared on that background task's thread.
        /// </summary>
        public bool IsPrinting
        {
            get { return isPrinting; }
            set
            {
                isPrinting = value;
                base.RaisePropertyChanged("IsPrinting");
            }
        }

        

        private bool reportLoadGridEnable;
        public bool ReportLoadGridEnable
        {
            get { return reportLoadGridEnable; }
            set { reportLoadGridEnable = value; OnPropertyChanged("ReportLoadGridEnable"); }
        }

        private string selectedReportDate;
        public string SelectedReportDate
        {
            get { return selectedReportDate; }
            set { selectedReportDate = value; OnPropertyChanged("SelectedReportDate"); }
        }

        private string createdby;
        public string CreatedBy
        {
            get { return createdby; }
            set { createdby = value; OnPropertyChanged("CreatedBy"); }
        }

        private string selectedReportDescription;
        public string SelectedReportDescription
        {
            get { return selectedReportDescription; }
            set
            {
                // Only a real change goes further, so assigning the same text neither raises a
                // notice nor saves.
                if (selectedReportDescription != value)
                {
                    selectedReportDescription = value;
                    OnPropertyChanged("SelectedReportDescription");
                    // Null before SetBayMapReport has run; in that case the text is only kept
                    // locally.
                    if (bayMapReport != null)
                    {
                        // Each accepted edit writes the description to the report and saves it
                        // straight away, with no separate save step.
                        if (bayMapReport.Description != SelectedReportDescription)
                        {
                            bayMapReport.Description = SelectedReportDescription;
                            bayMapReport.Save();
                        }
                    }
                }
            }
        }


        private ICommand addObservationsCommand;
        public ICommand AddObservationsCommand
        {
            get
            {
                return addObservationsCommand ?? (addObservationsCommand = new DelegateCommand(AddObservationsAction));
            }
        }

        /// <summary>
        /// Public so the main view model can open the add window right after it creates a new
        /// report; the window gets its own view model bound to the same farm and report.
        /// </summary>
        public void AddObservationsAction()
        {
            
            BayMapAddObservationToReportView_ViewModel vm = new BayMapAddObservationToReportView_ViewModel();
            vm.SetBayMapReport(App,true,true, farm1, bayMapReport);
            App.DisplayWPFWindow(null, "Bay Maps", ResizeMode.NoResize, new BayMapAddObservationToReport.BayMapAddObservationToReportView_View(), vm, 700, 800);
        }

        private ICommand printCommand;
        public ICommand PrintCommand
        {
            get
            {
                return printCommand ?? (printCommand = new DelegateCommand(PrintAction));
            }
        }

        private void PrintAction()
        {
            // The work runs on a task that is started immediately, so the command returns before
            // printing finishes.
            new Task(() =>
            {
                try
                {
                    // Set inside the try so the finally block clears it on every exit path,
                    // including the empty-list return and any exception from loading or printing.
                    IsPrinting = true;
                    // An empty report stops here with a message box, and no PDF is produced.
                    if (ObservationMapListInfo.Count == 0)
                    {
                        System.Windows.MessageBox.Show("Report has no fields");
                        return;
                    }

                    // The loader builds the report from farm, user and report, and the result is
                    // handed to the launcher's PrintAndLaunchPDF.
                    BayMapReportXML genericReport = _bayMapReportXmlLoader.LoadReport(farm1, clientDeviceUser, bayMapReport);
                    _reportsLauncher.PrintAndLaunchPDF(genericReport);
                }
                finally
                {
                    IsPrinting = false;
                }

            }).Start();
        }

        public override void SubscribeEvents()
        {
            // Handlers are added only while SubscribedToEvents is false, so repeated calls do not
            // register them twice; weak handlers do not keep this view model alive.
            if (SubscribedToEvents == false)
            {
                WeakEventManager<CREventSource, BayMapReport_EventArgs>.AddHandler(App.crNotificationSource, "BayMapReport_Event", On_BayMapReport_Event);
                WeakEventManager<CREventSource, BayMapReportField_EventArgs>.AddHandler(App.crNotificationSource, "BayMapReportField_Event", On_BayMapReportField_Event);
            }
            base.SubscribeEvents();
        }

        public override void UnsubscribeEvents()
        {
            // Removal mirrors SubscribeEvents and runs only while subscribed.
            if (SubscribedToEvents == true)
            {
                WeakEventManager<CREventSource, BayMapReport_EventArgs>.RemoveHandler(App.crNotificationSource, "BayMapReport_Event", On_BayMapReport_Event);
                WeakEventManager<CREventSource, BayMapReportField_EventArgs>.RemoveHandler(App.crNotificationSource, "BayMapReportField_Event", On_BayMapReportField_Event);
            }
            base.UnsubscribeEvents();
        }

        private void On_BayMapReport_Event(System.Object Source, BayMapReport_EventArgs args)
        {
        }


        private void On_BayMapReportField_Event(object source, BayMapReportField_EventArgs args)
        {
            // Events for fields of other reports are ignored.
            if (args.BayMapReportID == bayMapReport.BayMapReportID)
            {
                if (args.EventTypeVerb == CREventTypeVerb.Destroy)
                {
                    RemoveFromObsHistoryList(args.BayMapReportFieldID);
                }
                else if (args.EventTypeVerb == CREventTypeVerb.Create)
                {
                    // The new field is rebuilt from its ID with the farm's database info and then
                    // added like a row loaded at start.
                    BayMapReportField bayMapReportField = new BayMapReportField(farm1.DBInfo, args.BayMapReportFieldID);
                    AddToObsHistoryList(bayMapReportField);
                }
            }
        }

        private void RemoveFromObsHistoryList(Guid bayMapReportFieldID)
        {
            // Matches are gathered first and removed afterwards, because changing a BindingList
            // while enumerating it throws; every row with the ID is removed.
            List<BayMapObservationDataListViewModel> listItemsToRemove = new List<BayMapObservationDataListViewModel>();

            foreach (var listItem in ObservationMapListInfo)
            {
                if (listItem.BayMapReportFieldID == bayMapReportFieldID)
                {
                    listItemsToRemove.Add(listItem);
                }

            }
            foreach (var item in listItemsToRemove)
            {
                ObservationMapListInfo.Remove(item);
                // Removed rows are disposed here because this list created them.
                item.Dispose();
            }
        }

        public override void Dispose()
        {
            // The rows go through the shared list helper first, and then the base class disposes
            // the rest.
            ViewModelBase_Manager.ClearBindingList(ObservationMapListInfo);
            base.Dispose();
        }

    }
}

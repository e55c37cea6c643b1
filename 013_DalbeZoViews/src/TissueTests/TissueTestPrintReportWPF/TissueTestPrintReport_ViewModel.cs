/*
 * View model for printing the tissue test reports of one farm. SetFarm must run first: it stores
 * the farm, looks up the current user's farm contact and fills ReportRows, and the commands read
 * those fields. Selecting a report row enables its test list. Commands then add or delete reports,
 * open a popup listing tests that can be added, apply the popup's selected rows to the selected
 * report, remove selected tests, or print. Printing runs on a background task, and IsPrinting
 * flags it while it runs.
 */
using CropRecordsClientDB;
using CropRecordsWPF;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Input;

namespace DalbeZo.Views.TissueTests.TissueTestPrintReportWPF
{
    [CropRecordsPCL.SRDITransient()]
    public class TissueTestPrintReport_ViewModel : ViewModelBase
    {
        /// <summary>
        /// This is null until SetFarm runs; RefreshData and AddReportCommand dereference it.
        /// </summary>
        private Farm_Desktop _farm = null;
        ClientDeviceUser _clientDeviceUser;
        private readonly CropRecordsPCL.Models.TissueTestReportXMLLoader _tissueTestReportXmlLoader;
        private readonly CropRecordsPCL.Reports.ReportsLauncher _reportsLauncher;
        /// <summary>
        /// Set in SetFarm; its ID is stamped on each new report.
        /// </summary>
        private FarmContact farmContact;

        public BindingList<TissueTestPrintReport_ReportRow> ReportRows { get; set; } = new BindingList<TissueTestPrintReport_ReportRow>();
        /// <summary>
        /// The view's code-behind keeps this in step with the list view's selection;
        /// DeleteTestCommand acts on these items.
        /// </summary>
        public BindingList<TissueTestPrintReport_Test> TestsOnReportSelectedItems { get; set; } = new BindingList<TissueTestPrintReport_Test>();
        /// <summary>
        /// Holds the candidate tests for the popup. RefreshData_TestsPopup rebuilds it, and each
        /// row carries a flag saying whether it will be added.
        /// </summary>
        public BindingList<TissueTestPrintReport_TestsNotOnTissueTestsReportRow> TestsNotOnTissueTestsReport { get; set; } = new BindingList<TissueTestPrintReport_TestsNotOnTissueTestsReportRow>();

        public TissueTestPrintReport_ViewModel(CropRecordsApp app, ClientDeviceUser clientDeviceUser, 
            CropRecordsPCL.Models.TissueTestReportXMLLoader tissueTestReportXmlLoader,
            CropRecordsPCL.Reports.ReportsLauncher reportsLauncher)
        {
            App = app;
            this._clientDeviceUser = clientDeviceUser;
            _tissueTestReportXmlLoader = tissueTestReportXmlLoader;
            _reportsLauncher = reportsLauncher;
            HeaderText = "Print Tissue Test Reports";
        }

        private bool isDeleteTestEnabled;
        public bool IsDeleteTestEnabled
        {
            get
            {
                return isDeleteTestEnabled;
            }
            set
            {
                isDeleteTestEnabled = value;
                RaisePropertyChanged(nameof(IsDeleteTestEnabled));
            }
        }

        private TissueTestPrintReport_ReportRow reportRowSelectedItem;
        public TissueTestPrintReport_ReportRow ReportRowsSelectedItem
        {
            get
            {
                return reportRowSelectedItem;
            }
            set
            {
                // A null selection disables the tests-on-report area, and any report enables it.
                reportRowSelectedItem = value;
                if (reportRowSelectedItem == null)
                {
                    IsTestsOnReportEnabled = false;
                }
                else
                {
                    IsTestsOnReportEnabled = true;
                }
                RaisePropertyChanged(nameof(ReportRowsSelectedItem));
            }
        }

        private TissueTestPrintReport_Test testsOnReportSelectedItem;
        public TissueTestPrintReport_Test TestsOnReportSelectedItem
        {
            get
            {
                return testsOnReportSelectedItem;
            }
            set
            {
                // A null test selection disables deleting, and any test enables it.
                testsOnReportSelectedItem = value;
                if (testsOnReportSelectedItem == null)
                {
                    IsDeleteTestEnabled = false;
                }
                else
                {
                    IsDeleteTestEnabled = true;
                }
                RaisePropertyChanged(nameof(TestsOnReportSelectedItem));
            }
        }

        private bool isTestsOnReportEnabled;

        public bool IsTestsOnReportEnabled
        {
            get
            {
                return isTestsOnReportEnabled;
            }
            set
            {
                isTestsOnReportEnabled = value;
                RaisePropertyChanged(nameof(IsTestsOnReportEnabled));
            }
        }

        /// <summary>
        /// Each access builds a new DelegateCommand; the commands keep no state of their own beyond
        /// the view model's fields.
        /// </summary>
        public ICommand AddReportCommand
        {
            get
            {
                return new DelegateCommand(() =>
                {
                    // Needs SetFarm to have run, since both _farm and farmContact come from it.
                    // After the save, the list is rebuilt and the first row is selected as the new
                    // report, which holds only if TissueTestReports lists the new report first.
                    TissueTestReport tissueTestReport = new TissueTestReport(_farm.DBInfo) { FarmID = _farm.FarmID, FarmContactID = farmContact.FarmContactID };
                    tissueTestReport.Save();
                    RefreshData();
                    ReportRowsSelectedItem = ReportRows[0];
                });
            }
        }

        public ICommand DeleteReportCommand
        {
            get
            {
                return new DelegateCommand(() =>
                {
                    // The report is captured before the prompt. It is deleted and ReportRows
                    // rebuilt only after a Yes answer.
                    TissueTestReport report = ReportRowsSelectedItem.TissueTestReport;
                    if (System.Windows.MessageBox.Show("Are you sure you want to delete this report", "Confirm Delete", System.Windows.MessageBoxButton.YesNo) == System.Windows.MessageBoxResult.Yes)
                    {
                        report.Delete();
                        RefreshData();
                    }
                });
            }
        }

        public ICommand PrintCommand
        {
            get
            {
                return new DelegateCommand(() =>
                {
                    // Returns at once, because the print work runs on a background task.
                    PrintTissueTestReport(ReportRowsSelectedItem.TissueTestReport);
                });
            }
        }

        public ICommand AddTestCommand
        {
            get
            {
                return new DelegateCommand(() =>
                {
                    // The candidate list is rebuilt from the selected report's farm before the
                    // popup opens, so a report must be selected.
                    RefreshData_TestsPopup();
                    ShowTestsPopup = true;
                });
            }
        }

        public ICommand ClosePopupCommand
        {
            get
            {
                return new DelegateCommand(() =>
                {
                    ShowTestsPopup = false;
                });
            }
        }

        public ICommand ApplyTestChangesCommand
        {
            get
            {
                return new DelegateCommand(() =>
                {
                    // Each row still marked selected is added to the selected report. The report
                    // row's own list is then rebuilt from storage so the new tests show.
                    foreach (TissueTestPrintReport_TestsNotOnTissueTestsReportRow row in TestsNotOnTissueTestsReport)
                    {
                        if (row.RowSelected)
                        {
                            TissueTestReport_Manager.AddTissueTest(ReportRowsSelectedItem.TissueTestReport, row.Test);
                        }
                    }
                    ShowTestsPopup = false;
                    ReportRowsSelectedItem.RefreshTestsOnReport();
                });
            }
        }

        public ICommand SelectAllTestsCommand
        {
            get
            {
                return new DelegateCommand(() =>
                {
                    // Rows raise no change events of their own. Notifications are therefore muted
                    // during the loop, and one reset afterwards makes the view re-read every
                    // RowSelected.
                    TestsNotOnTissueTestsReport.RaiseListChangedEvents = false;
                    foreach (TissueTestPrintReport_TestsNotOnTissueTestsReportRow row in TestsNotOnTissueTestsReport)
                    {
                        row.RowSelected = true;
                    }
                    TestsNotOnTissueTestsReport.RaiseListChangedEvents = true;
                    TestsNotOnTissueTestsReport.ResetBindings();
                });
            }
        }

        public ICommand DeselectAllTestsCommand
        {
            get
            {
                return new DelegateCommand(() =>
                {
                    // Same pattern as SelectAllTestsCommand, but clearing every row's flag.
                    TestsNotOnTissueTestsReport.RaiseListChangedEvents = false;
                    foreach (TissueTestPrintReport_TestsNotOnTissueTestsReportRow row in TestsNotOnTissueTestsReport)
                    {
                        row.RowSelected = false;
                    }
                    TestsNotOnTissueTestsReport.RaiseListChangedEvents = true;
                    TestsNotOnTissueTestsReport.ResetBindings();
                });
            }
        }

        public ICommand ViewTestsWithCropsCommand
        {
            get
            {
                return new DelegateCommand(() =>
                {
                    RefreshData_TestsPopup(false);
                });
            }
        }

        public ICommand ViewAllTestsCommand
        {
            get
            {
                return new DelegateCommand(() =>
                {
                    RefreshData_TestsPopup(true);
                });
            }
        }

        private bool showTestsPopup = false;
        public bool ShowTestsPopup
        {
            get
            {
                return showTestsPopup;
            }
            set
            {
                showTestsPopup = value;
                RaisePropertyChanged(nameof(ShowTestsPopup));
            }
        }

        public ICommand DeleteTestCommand
        {
            get
            {
                return new DelegateCommand(() =>
                {
                    // Each selected test's link record is deleted in the first loop. Rows are
                    // removed from the report's list in a second pass, because removing them from
                    // the bound list can change the list view's selection, and that edits
                    // TestsOnReportSelectedItems while the first loop is still enumerating it.
                    if (System.Windows.MessageBox.Show("Are you sure you want to remove these tests from the report?", "Confirm delete.", System.Windows.MessageBoxButton.YesNo) == System.Windows.MessageBoxResult.Yes)
                    {
                        List<TissueTestPrintReport_Test> testsToRemove = new List<TissueTestPrintReport_Test>();
                        foreach (TissueTestPrintReport_Test test in TestsOnReportSelectedItems)
                        {
                            test.ReportTest.Delete();
                            testsToRemove.Add(test);
                        }
                        foreach (TissueTestPrintReport_Test testToRemove in testsToRemove)
                        {
                            ReportRowsSelectedItem.TestsOnReport.Remove(testToRemove);
                        }
                    }
                });
            }
        }

        /// <summary>
        /// Names the view type that pairs with this view model.
        /// </summary>
        public override Type WPFViewType()
        {
            return typeof(TissueTestPrintReport_View);
        }

        public void SetFarm(Farm_Desktop farm)
        {
            this._farm = farm;
            // The contact is looked up before RefreshData, so it is ready for AddReportCommand.
            farmContact = Farm_Manager.GetFarmContact(farm, _clientDeviceUser.Contact);
            RefreshData();
        }

        public void RefreshData()
        {
            // The farm is reloaded first; if it no longer exists in the database, ReportRows keeps
            // its previous contents.
            _farm.Reload();
            if (_farm.ExistsInDatabase)
            {
                // Old rows are cleared and one new row is built per report, each loading its own
                // tests in its constructor.
                ViewModelBase_Manager.ClearBindingList(ReportRows);
                foreach (TissueTestReport tissueTestReport in Farm_Manager.TissueTestReports(_farm))
                {
                    ReportRows.Add(new TissueTestPrintReport_ReportRow(tissueTestReport));
                }
            }
        }

        void RefreshData_TestsPopup(bool viewAllTests = false)
        {
            TestsNotOnTissueTestsReport.RaiseListChangedEvents = false;
            ViewModelBase_Manager.ClearBindingList(TestsNotOnTissueTestsReport);
            // Tests come from the selected report's farm, so ReportRowsSelectedItem must not be
            // null; each row's constructor marks it selected.
            foreach (TissueTest test in Farm_Manager.GetNewTissueTests(ReportRowsSelectedItem.TissueTestReport.Farm))
            {
                TissueTestPrintReport_TestsNotOnTissueTestsReportRow row = new TissueTestPrintReport_TestsNotOnTissueTestsReportRow(test, test.Field.FieldName, test.ImportDate.ToLongDateString());
                TestsNotOnTissueTestsReport.Add(row);
            }
            TestsNotOnTissueTestsReport.RaiseListChangedEvents = true;
            TestsNotOnTissueTestsReport.ResetBindings();
        }

        public override void Dispose()
        {
            // All three lists are cleared before the base disposal.
            ViewModelBase_Manager.ClearBindingList(ReportRows);
            ViewModelBase_Manager.ClearBindingList(TestsOnReportSelectedItems);
            ViewModelBase_Manager.ClearBindingList(TestsNotOnTissueTestsReport);
            base.Dispose();
        }

        private bool isPrinting = false;
        public bool IsPrinting
        {
            get
            {
                return isPrinting;
            }
            set
            {
                isPrinting = value;
                RaisePropertyChanged(nameof(IsPrinting));
            }
        }

        void PrintTissueTestReport(TissueTestReport tissueTestReport)
        {
            // A started Task runs the body on the thread pool, so the UI thread is not blocked
            // while the report loads and prints; nothing awaits the task.
            System.Threading.Tasks.Task task = new System.Threading.Tasks.Task(() =>
            {
                try
                {
                    IsPrinting = true;
                    // The report is reloaded so the printout uses its stored state. It is then
                    // turned into a report model and launched as a PDF.
                    tissueTestReport.Reload();
                    var loadedReport = _tissueTestReportXmlLoader.LoadReport(tissueTestReport);
                    _reportsLauncher.PrintAndLaunchPDF(loadedReport);
                }
                finally
                {
                    // Runs even if loading or printing throws, so the busy flag does not stay on.
                    IsPrinting = false;
                }

            });
            task.Start();
        }
    }
}

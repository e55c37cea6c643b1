/*
 * Defines the row and item types for the tissue test print report screen, plus the screen's
 * code-behind. A report row wraps one stored TissueTestReport, saves its description as soon as it
 * is edited, and builds its list of tests on the report from TissueTestReport_Manager. Test items
 * and the rows offered for adding are plain holders that the view model reads back from. The
 * code-behind copies list selections into the view model so that Delete Test acts on them.
 */
using System.Windows;
using System.Windows.Controls;
using CropRecordsWPF;
using CropRecordsClientDB;
using CropRecordsPCL;
using System.ComponentModel;

namespace DalbeZo.Views.TissueTests.TissueTestPrintReportWPF
{
    public class TissueTestPrintReport_ReportRow : ViewModelBase
    {
        /// <summary>
        /// The constructor fills this once, and each call to RefreshTestsOnReport rebuilds it from
        /// storage.
        /// </summary>
        public BindingList<TissueTestPrintReport_Test> TestsOnReport { get; set; } = new BindingList<TissueTestPrintReport_Test>();
        public TissueTestPrintReport_ReportRow(TissueTestReport tissueTestReport)
        {
            TissueTestReport = tissueTestReport;
            RefreshTestsOnReport();
        }

        public TissueTestReport TissueTestReport { get; set; }

        public string Description
        {
            get
            {
                return TissueTestReport.Description;
            }
            set
            {
                // Each change is saved at once, so returning early on an equal value avoids a
                // database save and a change notification when nothing changed.
                if (TissueTestReport.Description == value)
                {
                    return;
                }
                TissueTestReport.Description = value;
                TissueTestReport.Save();
                RaisePropertyChanged(nameof(Description));
            }
        }

        public string ReportDate
        {
            get
            {
                // The stored date is converted to local time before formatting, so the day shown
                // follows the machine's time zone; the property is read-only and never raises a
                // change.
                return TissueTestReport.ReportDate.ToLocalTime().ToLongDateString();
            }
        }

        public override void Dispose()
        {
            ViewModelBase_Manager.ClearBindingList(TestsOnReport);
            base.Dispose();
        }

        public void RefreshTestsOnReport()
        {
            // Notifications are muted while the list is cleared and refilled. A single reset at
            // the end then makes bound views redraw once instead of once per item.
            TestsOnReport.RaiseListChangedEvents = false;
            if (TissueTestReport == null)
            {
                // A null report leaves the list empty; the other branch also starts by clearing
                // it.
                ViewModelBase_Manager.ClearBindingList(TestsOnReport);
            }
            else
            {
                ViewModelBase_Manager.ClearBindingList(TestsOnReport);
                foreach (TissueTestReportTissueTest tissueTestReportTissueTest in TissueTestReport_Manager.TissueTestReportTissueTests(TissueTestReport))
                {
                    // Each item flattens the linked test's field name, field area and import date
                    // into display strings, so later edits to the test do not reach an item
                    // already built.
                    TestsOnReport.Add(new TissueTestPrintReport_Test(tissueTestReportTissueTest,
                        tissueTestReportTissueTest.TissueTest.Field.FieldName,
                        tissueTestReportTissueTest.TissueTest.TissueTestFieldArea.FieldArea,
                        tissueTestReportTissueTest.TissueTest.ImportDate.ToLongDateString()));
                }
            }
            TestsOnReport.RaiseListChangedEvents = true;
            TestsOnReport.ResetBindings();
        }
    }

    public class TissueTestPrintReport_Test
    {
        public TissueTestPrintReport_Test(TissueTestReportTissueTest reportTest, string name, string area, string date)
        {
            ReportTest = reportTest;
            Name = name;
            Area = area;
            Date = date;
        }

        public string Name { get; set; }
        public string Area { get; set; }
        public string Date { get; set; }
        public TissueTestReportTissueTest ReportTest { get; set; }
    }

    public class TissueTestPrintReport_TestsNotOnTissueTestsReportRow
    {
        public TissueTestPrintReport_TestsNotOnTissueTestsReportRow(TissueTest test, string field, string date)
        {
            Test = test;
            // Rows start selected, so applying the popup without changes adds every offered test
            // to the report.
            RowSelected = true;
            Field = field;
            Date = date;
        }

        public TissueTest Test { get; set; }
        public bool RowSelected { get; set; }
        public string Field { get; set; }
        public string Date { get; set; }
    }

    /// <summary>
    /// TissueTestPrintReport_View.xaml 的互動邏輯
    /// </summary>
    public partial class TissueTestPrintReport_View : UserControl
    {
        public TissueTestPrintReport_View()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Keeps the view model's list of selected tests in step with the list, for Delete Test.
        /// </summary>
        private void TestsOnReportListView_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (DataContext is TissueTestPrintReport_ViewModel viewModel)
            {
                // Removed items are dropped before added ones are appended; OfType skips anything
                // that is not a test item.
                foreach (TissueTestPrintReport_Test test in e.RemovedItems.OfType<TissueTestPrintReport_Test>()) viewModel.TestsOnReportSelectedItems.Remove(test);
                foreach (TissueTestPrintReport_Test test in e.AddedItems.OfType<TissueTestPrintReport_Test>()) viewModel.TestsOnReportSelectedItems.Add(test);
            }
        }
    }
}

/*
 * Drives the field history report screen on top of the shared print-report base. It lists the
 * farm's field history reports with their contact names, fills each row's field-name and detail
 * lists from the report's field links, creates, duplicates and extends reports by saving link
 * records, and prints the selected report on a background task. Unlike the crop report screen,
 * rows get an empty column list, there is no year or title state, and both lists of every row are
 * loaded as soon as the reports are read.
 */
using DalbeZo.WPF;
using CropRecordsClientDB;
using CropRecordsPCL.Helper;
using CropRecordsPCL.Reports;
using CropRecordsWPF;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Input;

namespace DalbeZo.Views.Reports.FieldHistoryReportWPF
{
    /// <summary>
    /// Field history specialization of the print-report view model; the base calls these overrides
    /// for report lists, field rows and report editing.
    /// </summary>
    [CropRecordsPCL.SRDITransient]
    public class FieldHistoryReport_ViewModel : PrintReport_ViewModelBase
    {
        private readonly FieldHistoryReportLoader _fieldHistoryReportLoader;
        private readonly ReportsLauncher _reportsLauncher;

        /// <summary>
        /// The loader and the launcher are kept for PrintCommand.
        /// </summary>
        public FieldHistoryReport_ViewModel(FieldHistoryReportLoader fieldHistoryReportLoader, CropRecordsApp app, ClientDeviceUser clientDeviceUser, ReportsLauncher reportsLauncher)
            : base(app, clientDeviceUser)
        {
            _fieldHistoryReportLoader = fieldHistoryReportLoader;
            _reportsLauncher = reportsLauncher;

            HeaderText = "Field History Report";
        }

        public override Type WPFViewType()
        {
            return typeof(FieldHistoryReport_View);
        }

        /// <summary>
        /// One row per field history report of the farm. The contact name stays empty when the
        /// contact record does not exist, and each row's lists are filled right away.
        /// </summary>
        protected override List<PrintReport_ReportRow> GetReports()
        {
            List<PrintReport_ReportRow> reportRows = new List<PrintReport_ReportRow>();

            foreach (var report in Farm_Manager.FieldHistoryReports(farm))
            {
                string contactName = string.Empty;
                FarmContact fc = new FarmContact(dbinfo, report.FarmContactID);

                if (fc.ExistsInDatabase)
                {
                    contactName = fc.Contact.FullName;
                }

                var reportRow = new PrintReport_ReportRow(report, new List<ListColumn>(), contactName);

                RefreshFieldsOnReportRow(reportRow);

                reportRows.Add(reportRow);
            }

            return reportRows;
        }

        public override bool IsFieldsPopupViewFieldsMenuVisible => false;

        private bool isPrinting;
        /// <summary>
        /// Set from the print task's thread as well as the UI; raises PropertyChanged for bound
        /// busy indicators.
        /// </summary>
        public override bool IsPrinting
        {
            get => isPrinting;
            set
            {
                isPrinting = value;
                RaisePropertyChanged(nameof(IsPrinting));
            }
        }

        /// <summary>
        /// Makes a single pass over the report's links. Each link becomes a detail item, while
        /// field names are collected by FieldID to merge repeated fields and then ordered with
        /// StringNaturalComparer. Events on both lists are suspended and reset once at the end.
        /// </summary>
        protected override void RefreshFieldsOnReportRow(PrintReport_ReportRow row)
        {
            var fieldList = new Dictionary<Guid, string>();

            row.ReportDetailsList.RaiseListChangedEvents = false;
            row.ReportFields.RaiseListChangedEvents = false;

            ViewModelBase_Manager.ClearBindingList(row.ReportDetailsList);
            ViewModelBase_Manager.ClearBindingList(row.ReportFields);

            // A null report leaves both lists empty, but their bindings are still reset.
            if (row.Report != null)
            {
                foreach (var reportField in FieldHistoryReport_Manager.FieldHistoryReportFields((FieldHistoryReport)row.Report))
                {
                    if (!fieldList.ContainsKey(reportField.Field.FieldID))
                    {
                        fieldList.Add(reportField.Field.FieldID, reportField.Field.FieldName);
                    }

                    var reportFieldItem = new PrintReport_Field(reportField.Field.FieldName, reportField);

                    row.ReportDetailsList.Add(reportFieldItem);
                }
            }

            var comparer = new StringNaturalComparer();

            var sortedFields = fieldList.Values.OrderBy(x => x, comparer);

            foreach (var fieldName in sortedFields)
            {
                row.ReportFields.Add(fieldName);
            }

            row.ReportDetailsList.RaiseListChangedEvents = true;
            row.ReportDetailsList.ResetBindings();

            row.ReportFields.RaiseListChangedEvents = true;
            row.ReportFields.ResetBindings();
        }

        /// <summary>
        /// Only the farm and contact are set; the rest keeps the record's defaults.
        /// </summary>
        protected override void CreateReport()
        {
            FieldHistoryReport report = new FieldHistoryReport(dbinfo);

            report.FarmID = farm.FarmID;
            report.FarmContactID = farmContact.FarmContactID;

            report.Save();
        }

        /// <summary>
        /// The copy belongs to the current farm and contact. Its description gets " (Copy)" added,
        /// or becomes "Copy" when blank, and the report-level data and version are copied.
        /// </summary>
        protected override void DuplicateReport(ReportBaseRow report)
        {
            var newFieldHistoryReport = new FieldHistoryReport(farm.DBInfo);

            newFieldHistoryReport.FarmID = farm.FarmID;
            newFieldHistoryReport.FarmContactID = farmContact.FarmContactID;

            var fieldHistoryReportToCopy = (FieldHistoryReport)report;

            if (!string.IsNullOrWhiteSpace(fieldHistoryReportToCopy.Description))
            {
                newFieldHistoryReport.Description = fieldHistoryReportToCopy.Description + " (Copy)";
            }
            else
            {
                newFieldHistoryReport.Description = "Copy";
            }

            newFieldHistoryReport.ReportDataVersion = fieldHistoryReportToCopy.ReportDataVersion;
            newFieldHistoryReport.ReportDataJSON = fieldHistoryReportToCopy.ReportDataJSON;
            
            // Saved before the loop, which creates field links pointing at its
            // FieldHistoryReportID.
            newFieldHistoryReport.Save();

            // Each field link is copied with its own data and version.
            foreach (var field in FieldHistoryReport_Manager.FieldHistoryReportFields(fieldHistoryReportToCopy))
            {
                var newFieldHistoryReportField = new FieldHistoryReportField(dbinfo);

                newFieldHistoryReportField.FieldHistoryReportID = newFieldHistoryReport.FieldHistoryReportID;
                newFieldHistoryReportField.FieldID = field.FieldID;
                newFieldHistoryReportField.ReportDataJSON = field.ReportDataJSON;
                newFieldHistoryReportField.ReportDataVersion = field.ReportDataVersion;

                newFieldHistoryReportField.Save();
            }

            newFieldHistoryReport.Save();
        }

        /// <summary>
        /// Creates a link row with only the report and field IDs set.
        /// </summary>
        protected override void AddFieldToReport(ReportBaseRow report, Guid fieldID)
        {
            var reportField = new FieldHistoryReportField(report.DBInfo);
            reportField.FieldHistoryReportID = ((FieldHistoryReport)report).FieldHistoryReportID;
            reportField.FieldID = fieldID;
            reportField.Save();
        }

        /// <summary>
        /// Runs loading and launching on a new task, off the UI thread; the finally block clears
        /// IsPrinting even when either step throws.
        /// </summary>
        public ICommand PrintCommand
        {
            get
            {
                return new DelegateCommand(() =>
                {
                    Task t = new Task(() =>
                    {
                        try
                        {
                            IsPrinting = true;
                            var printableReport = _fieldHistoryReportLoader.LoadReport((FieldHistoryReport)ReportRowsSelectedItem.Report);

                            _reportsLauncher.PrintAndLaunchPDF(printableReport);

                            IsPrinting = false;
                        }
                        finally
                        {
                            IsPrinting = false;
                        }
                    });
                    t.Start();
                });
            }
        }

        /// <summary>
        /// Returns one Field per link, in link order.
        /// </summary>
        protected override List<Field> GetFieldsOnReport(ReportBaseRow report)
        {
            List<Field> fields = new List<Field>();

            foreach (var f in FieldHistoryReport_Manager.FieldHistoryReportFields((FieldHistoryReport)report))
            {
                fields.Add(f.Field);
            }

            return fields;
        }

        /// <summary>
        /// Lists the fields FieldHistoryReport_Manager reports as not yet on the selected report,
        /// in Field's default sort order, each starting unselected.
        /// </summary>
        protected override void RefreshData_FieldsPopup(bool viewAllFields)
        {

            FieldsNotOnReport.RaiseListChangedEvents = false;

            ViewModelBase_Manager.ClearBindingList(FieldsNotOnReport);

            List<Field> fields = FieldHistoryReport_Manager.FieldsNotOnReport((FieldHistoryReport)ReportRowsSelectedItem.Report);
            fields.Sort();
            foreach (var field in fields)
            {
                var fieldsNotOnReportRow = new PrintReport_FieldsNotOnReportRow();
                fieldsNotOnReportRow.RowSelected = false;
                fieldsNotOnReportRow.Field = field;

                FieldsNotOnReport.Add(fieldsNotOnReportRow);
            }

            FieldsNotOnReport.RaiseListChangedEvents = true;
            FieldsNotOnReport.ResetBindings();
        }
    }

}

/*
 * Fits variable rate summary reports into the shared print-report screen by overriding the base
 * class hooks that list, create, duplicate and fill reports. Each report row shows a contact name,
 * one detail entry per report field and a list of field names that has no repeated fields. The
 * fields popup offers the farm fields not yet on the selected report, by default only those
 * planted in the last, current or next crop year. Printing runs on a background task: it loads the
 * selected report through the XML loader from the service provider and hands it to the reports
 * launcher, raising IsPrinting around the work.
 */
using CropRecordsClientDB;
using CropRecordsPCL;
using CropRecordsPCL.Helper;
using CropRecordsPCL.Models;
using CropRecordsPCL.Reports;
using CropRecordsWPF;
using Microsoft.Extensions.DependencyInjection;
using System;
using System.Collections.Generic;
using System.Linq;

namespace DalbeZo.Views.Reports.VariableRateSummaryReportWPF
{
    [SRDITransient] // Don't register as ViewModelBase. ViewModelBase is registered as a singleton and then we end up with a single view even when we want multiple.
    public class VariableRateSummaryReport_ViewModel : PrintReport_ViewModelBase
    {
        /// <summary>
        /// Resolves the XML report loader each time a print runs.
        /// </summary>
        private readonly IServiceProvider _serviceProvider = null;
        /// <summary>
        /// Receives the loaded report to print and launch as a PDF.
        /// </summary>
        private readonly ReportsLauncher _reportsLauncher;

        public VariableRateSummaryReport_ViewModel(CropRecordsApp app, CropRecordsClientDB.ClientDeviceUser clientDeviceUser,
            IServiceProvider serviceProvider, CropRecordsPCL.Reports.ReportsLauncher reportsLauncher) :
            base(app, clientDeviceUser)
        {
            _serviceProvider = serviceProvider;
            _reportsLauncher = reportsLauncher;

            HeaderText = "Variable Rate Summary Report";
        }

        public override Type WPFViewType()
        {
            return typeof(VariableRateSummaryReport_View);
        }

        public override void Dispose()
        {
            base.Dispose();
        }

        /// <summary>
        /// Builds one row per stored summary report of the farm. The contact name stays empty when
        /// the report's farm contact is not in the database, and each row's field lists are filled
        /// at once through RefreshFieldsOnReportRow.
        /// </summary>
        protected override List<PrintReport_ReportRow> GetReports()
        {
            var rows = new List<PrintReport_ReportRow>();
            var reports = CropRecordsClientDB.Farm_Manager.VariableRateSummaryReports(farm);
            foreach (var report in reports)
            {
                var contactFullName = string.Empty;
                var contact = new CropRecordsClientDB.FarmContact(this.dbinfo, report.FarmContactID);
                if (contact.ExistsInDatabase)
                {
                    contactFullName = contact.Contact.FullName;
                }
                var row = new PrintReport_ReportRow(report, new List<DalbeZo.WPF.ListColumn>(), contactFullName);
                this.RefreshFieldsOnReportRow(row);
                rows.Add(row);
            }
            return rows;
        }

        public override bool IsFieldsPopupViewFieldsMenuVisible
        {
            get
            {
                return true;
            }
        }

        /// <summary>
        /// Rebuilds both lists on a row. ReportDetailsList gets one entry per report field, repeats
        /// included, while ReportFields gets each field's name once, keyed by FieldID. For example,
        /// field rows A, B and A give three detail entries and two names, yet two different fields
        /// that share the name North both appear in ReportFields.
        /// </summary>
        protected override void RefreshFieldsOnReportRow(PrintReport_ReportRow row)
        {
            var fieldsOnReport = new Dictionary<Guid, string>();

            row.ReportDetailsList.RaiseListChangedEvents = false; // Defer the refresh so that the UI experience is better (updated all at once versus one at a time)
            row.ReportFields.RaiseListChangedEvents = false; // Defer the refresh so that the UI experience is better (updated all at once versus one at a time)

            CropRecordsWPF.ViewModelBase_Manager.ClearBindingList(row.ReportDetailsList);
            CropRecordsWPF.ViewModelBase_Manager.ClearBindingList(row.ReportFields);
            // A row without a report ends with both lists empty.
            if (row.Report != null)
            {
                var reportFields = VariableRateSummaryReport_Manager.VariableRateSummaryReportFields((VariableRateSummaryReport)row.Report);
                foreach (CropRecordsClientDB.VariableRateSummaryReportField field in reportFields)
                {
                    if (!fieldsOnReport.ContainsKey(field.Field.FieldID))
                    {
                        fieldsOnReport.Add(field.Field.FieldID, field.Field.FieldName);
                    }

                    row.ReportDetailsList.Add(new PrintReport_Field(field.Field.FieldName, field));
                }
            }
            StringNaturalComparer snc = new StringNaturalComparer();

            foreach (var fieldOnReport in fieldsOnReport.Values.OrderBy(x => x, snc))
            {
                row.ReportFields.Add(fieldOnReport);
            }

            // Each list sends a single reset once its events are back on, so bound views redraw
            // once.
            row.ReportDetailsList.RaiseListChangedEvents = true; // Done deferring
            row.ReportDetailsList.ResetBindings();
            row.ReportFields.RaiseListChangedEvents = true; // Done deferring
            row.ReportFields.ResetBindings();
        }


        /// <summary>
        /// Backs IsPrinting; the print task sets it and clears it.
        /// </summary>
        private bool isPrinting = false;

        public override bool IsPrinting
        {
            get
            {
                return isPrinting;
            }
            set
            {
                isPrinting = value;
                RaisePropertyChanged("IsPrinting");
            }
        }

        /// <summary>
        /// Saves a new report with no description and no fields, tied to the current farm and its
        /// contact.
        /// </summary>
        protected override void CreateReport()
        {
            CropRecordsClientDB.VariableRateSummaryReport report = new CropRecordsClientDB.VariableRateSummaryReport(dbinfo);
            report.FarmID = farm.FarmID;
            report.FarmContactID = farmContact.FarmContactID;
            report.Save();
        }

        /// <summary>
        /// The copy takes the original's data version and JSON, plus one field row per original
        /// field. Its description is the original's with " (Copy)" added, or just "Copy" when the
        /// original is empty or whitespace; for example, "Spring N" becomes "Spring N (Copy)".
        /// </summary>
        protected override void DuplicateReport(CropRecordsClientDB.ReportBaseRow report)
        {
            CropRecordsClientDB.VariableRateSummaryReport newReport = new CropRecordsClientDB.VariableRateSummaryReport(farm.DBInfo);
            newReport.FarmID = farm.FarmID;
            newReport.FarmContactID = farmContact.FarmContactID;
            CropRecordsClientDB.VariableRateSummaryReport originalReport = (CropRecordsClientDB.VariableRateSummaryReport)report;
            if (!string.IsNullOrWhiteSpace(originalReport.Description))
            {
                newReport.Description = originalReport.Description + " (Copy)";
            }
            else
            {
                newReport.Description = "Copy";
            }
            newReport.ReportDataVersion = originalReport.ReportDataVersion;
            newReport.ReportDataJSON = originalReport.ReportDataJSON;
            // Saved before the field rows are created, because each copied field row takes
            // newReport's VariableRateSummaryReportID.
            newReport.Save();
            var originalFields = CropRecordsClientDB.VariableRateSummaryReport_Manager.VariableRateSummaryReportFields(originalReport);
            foreach (CropRecordsClientDB.VariableRateSummaryReportField originalField in originalFields)
            {
                CropRecordsClientDB.VariableRateSummaryReportField newReportField = new CropRecordsClientDB.VariableRateSummaryReportField(dbinfo);
                newReportField.VariableRateSummaryReportID = newReport.VariableRateSummaryReportID;
                newReportField.FieldID = originalField.FieldID;
                newReportField.Save();
            }
            newReport.Save();
        }

        /// <summary>
        /// Creates and saves one field row in the report's own database, linking fieldID to that
        /// report.
        /// </summary>
        protected override void AddFieldToReport(CropRecordsClientDB.ReportBaseRow report, Guid fieldID)
        {
            CropRecordsClientDB.VariableRateSummaryReportField newField = new CropRecordsClientDB.VariableRateSummaryReportField(report.DBInfo);
            newField.VariableRateSummaryReportID = ((VariableRateSummaryReport)report).VariableRateSummaryReportID;
            newField.FieldID = fieldID;
            newField.Save();
        }

        /// <summary>
        /// Each run starts a new Task that sets IsPrinting, loads the selected row's report with
        /// the current user's contact and prints it. The finally block clears IsPrinting even when
        /// loading or printing throws.
        /// </summary>
        public System.Windows.Input.ICommand PrintCommand
        {
            get
            {
                return new DelegateCommand(
                    () =>
                    {
                        var thread = new System.Threading.Tasks.Task(() =>
                        {
                            try
                            {
                                IsPrinting = true;


                                var report = _serviceProvider.GetRequiredService<VariableRateSummaryReportXMLLoader>().LoadReport((IVariableRateSummaryReport)ReportRowsSelectedItem.Report, _clientDeviceUser.Contact, null);
                                _reportsLauncher.PrintAndLaunchPDF(report);
                            }
                            finally
                            {
                                IsPrinting = false;

                            }
                        });

                        thread.Start();
                    });
            }
        }

        /// <summary>
        /// Returns one Field per report field row, in the manager's order, with repeats included.
        /// </summary>
        protected override List<CropRecordsClientDB.Field> GetFieldsOnReport(CropRecordsClientDB.ReportBaseRow report)
        {
            List<CropRecordsClientDB.Field> fields = new List<CropRecordsClientDB.Field>();
            var variableRateSummaryReportFields = VariableRateSummaryReport_Manager.VariableRateSummaryReportFields((VariableRateSummaryReport)report);
            foreach (CropRecordsClientDB.VariableRateSummaryReportField field in variableRateSummaryReportFields)
            {
                fields.Add(field.Field);
            }
            return fields;
        }


        /// <summary>
        /// Fills FieldsNotOnReport for the selected report. With viewAllFields every farm field is
        /// a candidate; otherwise only fields planted in the last, current or next crop year are.
        /// Fields already on the report are skipped, each field is added once, and each added row
        /// starts selected.
        /// </summary>
        protected override void RefreshData_FieldsPopup(bool viewAllFields)
        {
            List<Guid> allFieldsThatHaveBeenAdded = new List<Guid>();

            //get the fields not on the report.  Allow User to view all fields if desired.
            List<CropRecordsClientDB.Field> fieldsNotOnReport = new List<CropRecordsClientDB.Field>();

            List<Guid> fieldsOnReport = new List<Guid>();
            var r = GetFieldsOnReport(ReportRowsSelectedItem.Report);
            foreach (CropRecordsClientDB.Field f in r)
            {
                fieldsOnReport.Add(f.FieldID);
            }

            var farm = ReportRowsSelectedItem.Report.Farm;

            // Crop years are taken from the calendar year of DateTime.Now: for year N the lists
            // cover N, N+1 and N-1.
            var currentCropYearFields = CropRecordsClientDB.Farm_Manager.FieldsPlantedWithCropsInCropYear(farm, DateTime.Now.Year);
            var nextCropYearFields = CropRecordsClientDB.Farm_Manager.FieldsPlantedWithCropsInCropYear(farm, DateTime.Now.Year + 1);
            var lastCropYearFields = CropRecordsClientDB.Farm_Manager.FieldsPlantedWithCropsInCropYear(farm, DateTime.Now.Year - 1);
            var allFields = farm.Fields();


            List<CropRecordsClientDB.Field> fieldsToFilterThrough = new List<CropRecordsClientDB.Field>();
            if (viewAllFields)
            {
                fieldsToFilterThrough.AddRange(allFields);
            }
            else
            {
                fieldsToFilterThrough.AddRange(currentCropYearFields);
                fieldsToFilterThrough.AddRange(nextCropYearFields);
                fieldsToFilterThrough.AddRange(lastCropYearFields);
            }


            // A field planted in both this year and next year appears twice among the candidates,
            // but allFieldsThatHaveBeenAdded lets only its first appearance through.
            foreach (CropRecordsClientDB.Field field in fieldsToFilterThrough)
            {
                if (!fieldsOnReport.Contains(field.FieldID)
                    && !allFieldsThatHaveBeenAdded.Contains(field.FieldID))
                {
                    allFieldsThatHaveBeenAdded.Add(field.FieldID);
                    fieldsNotOnReport.Add(field);
                }
            }


            // Change events stay off while the list is rebuilt, and a single reset is sent at the
            // end.
            FieldsNotOnReport.RaiseListChangedEvents = false;


            CropRecordsWPF.ViewModelBase_Manager.ClearBindingList(FieldsNotOnReport);
            foreach (CropRecordsClientDB.Field field in fieldsNotOnReport)
            {
                PrintReport_FieldsNotOnReportRow row = new PrintReport_FieldsNotOnReportRow();
                row.RowSelected = true; // select all of the fields by default
                row.Field = field;
                FieldsNotOnReport.Add(row);
            }

            FieldsNotOnReport.RaiseListChangedEvents = true;
            FieldsNotOnReport.ResetBindings();

        }



    }

}

/*
 * Drives a crop report screen: it lists the farm's crop reports, saves the selected report's title
 * and crop year back to the database as they change, and builds per-field rows holding five years
 * of crops plus notes, restrictions, annuals and winter annuals. Selecting a report refills the
 * year list, then sets the year and title from the report, which only saves when the values
 * differ, and then loads the detail rows. Editing a field copies that row's attributes into the
 * popup view model, and the popup's OK command writes them back and reloads the row. Printing
 * loads the report and hands it to the launcher on a background task.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Input;
using DalbeZo.WPF;
using System.ComponentModel;

using CropRecordsWPF;
using CropRecordsClientDB;
using CropRecordsPCL.Reports;

namespace DalbeZo.Views.Reports.CropReportWPF
{
    /// <summary>
    /// Interaction logic for CropReport_View.xaml
    /// </summary>
    public partial class CropReport_View : UserControl
    {
        public CropReport_View()
        {
            InitializeComponent();
        }
    }

    /// <summary>
    /// Crop report specialization of the shared print-report view model: the base calls these
    /// overrides to list reports, fill field rows and the fields popup, and create, duplicate or
    /// extend reports.
    /// </summary>
    [CropRecordsPCL.SRDITransient]
    public class CropReport_ViewModel : PrintReport_ViewModelBase
    {
        /// <summary>
        /// One popup view model is reused for every edit; EditFieldCommand clears and refills it
        /// before the popup is shown.
        /// </summary>
        public CropReport_View_FieldEditorPopup_ViewModel FieldEditorPopup_ViewModel { get; set; } = new CropReport_View_FieldEditorPopup_ViewModel();
        /// <summary>
        /// Years are held as strings so the picker binds straight to CropYearSelectedItem, which
        /// parses them back to int.
        /// </summary>
        public BindingList<string> CropYears { get; set; } = new BindingList<string>();

        private readonly CropRecordsPCL.Reports.CropReportLoader _cropReportLoader;
        private readonly ReportsLauncher _reportsLauncher;

        /// <summary>
        /// The SelectedReportChanged subscription made here is removed again in Dispose.
        /// </summary>
        public CropReport_ViewModel(CropRecordsApp app, ClientDeviceUser clientDeviceUser, CropRecordsPCL.Reports.CropReportLoader cropReportLoader, ReportsLauncher reportsLauncher) : base(app, clientDeviceUser)
        {
            _cropReportLoader = cropReportLoader;
            _reportsLauncher = reportsLauncher;
            HeaderText = "Crop Report";

            SelectedReportChanged += CropReport_ViewModel_SelectedReportChanged;
        }

        private bool isPrinting;
        /// <summary>
        /// Set from the print task's thread as well as the UI, and raises PropertyChanged so bound
        /// busy indicators follow it.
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

        public override bool IsReportDetailsListEditCommandVisible => true;

        public override bool IsFieldsPopupViewFieldsMenuVisible => false;

        private string cropReportTitle;
        /// <summary>
        /// The setter needs a selected report row, because it writes the title straight into that
        /// report. It saves only when the title differs, so copying the report's own title in on
        /// selection causes no save.
        /// </summary>
        public string CropReportTitle
        {
            get => cropReportTitle;
            set
            {
                cropReportTitle = value;
                RaisePropertyChanged(nameof(CropReportTitle));
                var report = (CropRecordsClientDB.CropReport)ReportRowsSelectedItem.Report;
                if (report.CropReportTitle != cropReportTitle)
                {
                    report.CropReportTitle = value;
                    report.Save();
                }
            }
        }
        private string cropYearSelectedItem = string.Empty;
        /// <summary>
        /// Besides storing the selection, a changed year is saved and the row's columns and data
        /// are rebuilt, because the five year columns are derived from the crop year.
        /// </summary>
        public string CropYearSelectedItem
        {
            get => cropYearSelectedItem;
            set
            {
                cropYearSelectedItem = value;
                RaisePropertyChanged(nameof(CropYearSelectedItem));

                int year = 0;

                // An empty or non-numeric selection, such as the initial empty string, leaves the
                // report untouched.
                if (int.TryParse(cropYearSelectedItem, out year))
                {
                    var report = (CropRecordsClientDB.CropReport)ReportRowsSelectedItem.Report;
                    // When the year equals the stored one, as on report selection, the save and
                    // the rebuild are both skipped.
                    if (report.CropYear != year)
                    {
                        report.CropYear = year;
                        report.Save();

                        // Reloads the rows first, so their attribute keys become the new five
                        // years before the matching columns are assigned below.
                        RefreshFieldsOnReportRow(ReportRowsSelectedItem);

                        var listcolumns = CreateReportListColumns(report);

                        var fieldsOnReportListColumns = ListColumn.LoadListColumns(typeof(PrintReport_Field).GetProperties(), listcolumns);

                        // Replacing the configuration swaps the grid headers, for example from
                        // 2019–2023 to 2020–2024 when the year moves from 2023 to 2024.
                        ReportRowsSelectedItem.FieldsOnReportListColumnConfiguration = new ListColumnConfiguration() { ListColumns = fieldsOnReportListColumns };
                    }
                }
            }
        }

        /// <summary>
        /// Passed to the report loader when printing.
        /// </summary>
        private bool isNextYear = false;
        public bool IsNextYear
        {
            get => isNextYear;
            set
            {
                isNextYear = value;
                RaisePropertyChanged(nameof(IsNextYear));
            }
        }

        private bool showFieldEditorPopup;

        public bool ShowFieldEditorPopup
        {
            get { return showFieldEditorPopup; }
            set
            {
                showFieldEditorPopup = value;
                RaisePropertyChanged(nameof(ShowFieldEditorPopup));
            }
        }

        /// <summary>
        /// Closes both popups and empties the field selection, so the next edit starts from a fresh
        /// selection.
        /// </summary>
        public override ICommand ClosePopupCommand
        {
            get
            {
                return new DelegateCommand(() =>
                {
                    ShowFieldsPopup = false;
                    ShowFieldEditorPopup = false;
                    ClearFieldsOnReportSelection();
                });
            }
        }

        /// <summary>
        /// Each get returns a new command. Its work runs on a new task, so loading and launching
        /// the PDF stay off the UI thread, and the finally block resets IsPrinting even when either
        /// step throws.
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
                            // Reads the selected report row and the IsNextYear flag at the moment
                            // the task runs.
                            var printableReport = _cropReportLoader.LoadReport((CropReport)ReportRowsSelectedItem.Report, isNextYear);

                            _reportsLauncher.PrintAndLaunchPDF(printableReport);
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

        public ICommand ColumnCommand
        {
            get
            {
                return new DelegateCommand(() =>
                {
                    
                });
            }
        }

        /// <summary>
        /// Copies the four popup values onto the selected field's CropReportField, saves it, and
        /// reloads the selected row so the grid shows the saved text.
        /// </summary>
        public ICommand FieldEditorOkCommand
        {
            get
            {
                return new DelegateCommand(() =>
                {
                    ShowFieldEditorPopup = false;

                    // The popup's Restrictions maps to RecroppingRestrictions and WinterAnnuals to
                    // WinterAnnualsPerennials.
                    CropReportField @field = (CropReportField)FieldsOnReportSelectedItem.ReportField;

                    @field.Notes = FieldEditorPopup_ViewModel.Notes;
                    @field.RecroppingRestrictions = FieldEditorPopup_ViewModel.Restrictions;
                    @field.Annuals = FieldEditorPopup_ViewModel.Annuals;
                    @field.WinterAnnualsPerennials = FieldEditorPopup_ViewModel.WinterAnnuals;

                    @field.Save();
                    // Must come after the field is read above, because it sets
                    // FieldsOnReportSelectedItem to null.
                    ClearFieldsOnReportSelection();

                    RefreshFieldsOnReportRow(ReportRowsSelectedItem);

                });
            }
        }

        /// <summary>
        /// Only one field can be edited at a time; a multi-selection shows a message and stops. The
        /// popup is filled from the selected row's attribute dictionary.
        /// </summary>
        public override ICommand EditFieldCommand
        {
            get
            {
                return new DelegateCommand(() =>
                {
                    if (FieldsOnReportSelectedItems.Count > 1)
                    {
                        System.Windows.MessageBox.Show("Please select only one item.", "Edit Field", MessageBoxButton.OK, MessageBoxImage.Information);
                        return;
                    }

                    ViewModelBase_Manager.ClearBindingList(FieldEditorPopup_ViewModel.Crops);

                    foreach (var key in FieldsOnReportSelectedItem.Attributes.Keys)
                    {
                        // Only the year keys parse as integers, so "Notes" and the other text keys
                        // are skipped; keys 2020 to 2024 give five crop rows.
                        if (int.TryParse(key, out int year))
                        {
                            FieldEditorPopup_ViewModel.Crops.Add(new CropReport_View_FieldEditorPopup_ViewModel.CropRow(key, FieldsOnReportSelectedItem.Attributes[key]));
                        }
                    }
                    // These attribute keys are the ones LoadReportDetailsOnReportRow adds for
                    // every field, so the popup starts with the row's current text.
                    FieldEditorPopup_ViewModel.SetApp(App, ((CropReportField)FieldsOnReportSelectedItem.ReportField).Field, FieldsOnReportSelectedItem.Attributes["Notes"], FieldsOnReportSelectedItem.Attributes["Restrictions"], FieldsOnReportSelectedItem.Attributes["Annuals"], FieldsOnReportSelectedItem.Attributes["WinterAnnualsAndPerennials"], this);
                    
                    ShowFieldEditorPopup = true;
                });
            }
        }        

        /// <summary>
        /// Rebuilds the year picker from the farm's planted years, then copies the selected
        /// report's year and title into the bound properties and loads its detail rows.
        /// </summary>
        private void CropReport_ViewModel_SelectedReportChanged(object? sender, EventArgs e)
        {
            var years = CropRecordsClientDB.Farm_Manager.CropYearsPlanted(farm);

            // Per-item list events are suspended while refilling; ResetBindings below sends a
            // single refresh instead.
            CropYears.RaiseListChangedEvents = false;

            ViewModelBase_Manager.ClearBindingList(CropYears);

            foreach (var year in years)
            {
                // Years of zero or less are left out of the picker.
                if (year > 0)
                {
                    CropYears.Add(year.ToString());
                }
            }

            CropYears.RaiseListChangedEvents = true;
            CropYears.ResetBindings();

            #region Initialize the year picker and report title
            if (ReportRowsSelectedItem != null)
            {
                // This year equals the stored one, so the setter neither saves nor rebuilds; that
                // is why the details are loaded explicitly two lines below.
                CropYearSelectedItem = ((CropReport)ReportRowsSelectedItem.Report).CropYear.ToString();
                CropReportTitle = ((CropReport)ReportRowsSelectedItem.Report).CropReportTitle;
                LoadReportDetailsOnReportRow(ReportRowsSelectedItem);
            }
            #endregion
        }

        public override Type WPFViewType()
        {
            return typeof(CropReport_View);
        }
        /// <summary>
        /// Unsubscribes the handler added in the constructor before the base cleanup runs.
        /// </summary>
        public override void Dispose()
        {
            SelectedReportChanged -= CropReport_ViewModel_SelectedReportChanged;

            base.Dispose();
        }
        /// <summary>
        /// Lists the fields CropReport_Manager reports as available for the selected report, in
        /// Field's default sort order, each starting unselected.
        /// </summary>
        protected override void RefreshData_FieldsPopup(bool viewAllFields)
        {
            FieldsNotOnReport.RaiseListChangedEvents = false;

            ViewModelBase_Manager.ClearBindingList(FieldsNotOnReport);

            List<CropRecordsClientDB.Field> fields = CropReport_Manager.FieldsAvailable((CropReport)ReportRowsSelectedItem.Report);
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

        /// <summary>
        /// Builds one row per crop report of the farm. Each row's columns come from that report's
        /// own crop year, and the contact name is left empty when the contact record does not
        /// exist.
        /// </summary>
        protected override List<PrintReport_ReportRow> GetReports()
        {
            List<PrintReport_ReportRow> reportRows = new List<PrintReport_ReportRow>();

            foreach (var report in Farm_Manager.CropReports(farm))
            {
                var listcolumns = CreateReportListColumns(report);

                string contactName = string.Empty;
                FarmContact fc = new FarmContact(dbinfo, report.FarmContactID);

                if (fc.ExistsInDatabase)
                {
                    contactName = fc.Contact.FullName;
                }

                var reportRow = new PrintReport_ReportRow(report, listcolumns,contactName);

                // Only field names are loaded here; detail rows are loaded when a report is
                // selected.
                LoadFieldsOnReportRow(reportRow);

                reportRows.Add(reportRow);
            }

            return reportRows;
        }

        /// <summary>
        /// Returns nine columns: five years ending at the report's crop year, then the four note
        /// columns. Their names match the attribute keys set in LoadReportDetailsOnReportRow.
        /// </summary>
        private static List<ListColumn> CreateReportListColumns(CropReport report)
        {
            var listcolumns = new List<ListColumn>();
            
            for (int x = 0; x < 5; x++)
            {
                // For crop year 2023, x = 0 to 4 gives 2019, 2020, 2021, 2022 and 2023.
                var year = (report.CropYear - 4 + x).ToString();

                listcolumns.Add(new ListColumn(year, string.Empty, year, false, 0, 150, 12, null, null, false, typeof(string)));
            }
            listcolumns.Add(new ListColumn("Notes", string.Empty, "Notes", false, 0, 150, 12, null, null, false, typeof(string)));
            listcolumns.Add(new ListColumn("Restrictions", string.Empty, "Restrictions", false, 0, 150, 12, null, null, false, typeof(string)));
            listcolumns.Add(new ListColumn("Annuals", string.Empty, "Annuals", false, 0, 150, 12, null, null, false, typeof(string)));
            // The key has no spaces and must match the attribute key; only the header text is
            // spelled out.
            listcolumns.Add(new ListColumn("WinterAnnualsAndPerennials", string.Empty, "Winter Annuals and Perennials", false, 0, 150, 12, null, null, false, typeof(string)));

            return listcolumns;
        }
        /// <summary>
        /// Refreshes both the field-name list and the detail grid of the row.
        /// </summary>
        protected override void RefreshFieldsOnReportRow(PrintReport_ReportRow row)
        {
            LoadFieldsOnReportRow(row);
            LoadReportDetailsOnReportRow(row);
        }

        /// <summary>
        /// Collects field names keyed by FieldID, so a field linked more than once appears once,
        /// then orders them with StringNaturalComparer.
        /// </summary>
        protected void LoadFieldsOnReportRow(PrintReport_ReportRow row)
        {
            var fieldList = new Dictionary<Guid, string>();

            row.ReportFields.RaiseListChangedEvents = false;

            ViewModelBase_Manager.ClearBindingList(row.ReportFields);

            // A null report leaves the list empty, but its bindings are still reset.
            if (row.Report != null)
            {
                foreach (var reportField in CropReport_Manager.CropReportFields((CropReport)row.Report))
                {
                    if (!fieldList.ContainsKey(reportField.Field.FieldID))
                    {
                        fieldList.Add(reportField.Field.FieldID, reportField.Field.FieldName);
                    }
                }
            }
            var comparer = new CropRecordsPCL.Helper.StringNaturalComparer();

            var sortedFields = fieldList.Values.OrderBy(x => x, comparer);

            foreach (var fieldName in sortedFields)
            {
                row.ReportFields.Add(fieldName);
            }

            row.ReportFields.RaiseListChangedEvents = true;
            row.ReportFields.ResetBindings();
        }
        /// <summary>
        /// Builds one detail item per field link, with the crop for each of five years keyed by
        /// year string plus the four note texts. Unlike the name list, duplicate links are not
        /// merged here.
        /// </summary>
        protected void LoadReportDetailsOnReportRow(PrintReport_ReportRow row)
        {
            row.ReportDetailsList.RaiseListChangedEvents = false;
            ViewModelBase_Manager.ClearBindingList(row.ReportDetailsList);

            if (row.Report != null)
            {
                CropReport report = (CropReport)row.Report;
                foreach (var field in CropReport_Manager.CropReportFields(report))
                {
                    var fieldOnReport = new PrintReport_Field(field.Field.FieldName, field);

                    // The year keys follow the count this call returns, so fewer crops means fewer
                    // year keys.
                    var yearCrops = CropRecordsClientDB.FieldManager.CropsForFiveYears(field.Field, report.CropYear - 4);

                    for (int x = 0; x < yearCrops.Count; x++)
                    {
                        // With crop year 2024, x = 0 adds key "2020" holding yearCrops[0].
                        fieldOnReport.Attributes.Add((report.CropYear - 4 + x).ToString(), yearCrops[x]);
                    }

                    fieldOnReport.Attributes.Add("Notes", field.Notes);
                    fieldOnReport.Attributes.Add("Restrictions", field.RecroppingRestrictions);
                    fieldOnReport.Attributes.Add("Annuals", field.Annuals);
                    fieldOnReport.Attributes.Add("WinterAnnualsAndPerennials", field.WinterAnnualsPerennials);

                    // Add Field to the binding list

                    row.ReportDetailsList.Add(fieldOnReport);
                }
            }

            row.ReportDetailsList.RaiseListChangedEvents = true;
            row.ReportDetailsList.ResetBindings();
        }

        /// <summary>
        /// New reports belong to the current farm and contact and start at the current calendar
        /// year.
        /// </summary>
        protected override void CreateReport()
        {
            CropReport report = new CropReport(dbinfo);

            report.FarmID = farm.FarmID;
            report.FarmContactID = farmContact.FarmContactID;
            report.CropYear = DateTime.Now.Year;

            report.Save();
        }

        /// <summary>
        /// The copy belongs to the current farm and contact, not to the copied report's contact.
        /// Its description gets " (Copy)" added, or becomes "Copy" when blank, and it takes the
        /// year, data and title of the original.
        /// </summary>
        protected override void DuplicateReport(ReportBaseRow report)
        {
            var newCropReport = new CropReport(farm.DBInfo);

            newCropReport.FarmID = farm.FarmID;
            newCropReport.FarmContactID = farmContact.FarmContactID;

            var cropReportToCopy = (CropReport)report;

            if (!string.IsNullOrWhiteSpace(cropReportToCopy.Description))
            {
                newCropReport.Description = cropReportToCopy.Description + " (Copy)";
            }
            else
            {
                newCropReport.Description = "Copy";
            }

            newCropReport.CropYear = cropReportToCopy.CropYear;
            newCropReport.ReportDataVersion = cropReportToCopy.ReportDataVersion;
            newCropReport.ReportDataJSON = cropReportToCopy.ReportDataJSON;
            newCropReport.CropReportTitle = cropReportToCopy.CropReportTitle;
            
            // Saved before the loop, which creates field rows pointing at its CropReportID.
            newCropReport.Save();

            // Each field link is copied with its four note texts.
            foreach (var field in CropReport_Manager.CropReportFields(cropReportToCopy))
            {
                var newCropReportField = new CropReportField(dbinfo);

                newCropReportField.CropReportID = newCropReport.CropReportID;
                newCropReportField.FieldID = field.FieldID;
                newCropReportField.Notes = field.Notes;
                newCropReportField.RecroppingRestrictions = field.RecroppingRestrictions;
                newCropReportField.Annuals = field.Annuals;
                newCropReportField.WinterAnnualsPerennials = field.WinterAnnualsPerennials;

                newCropReportField.Save();
            }

            newCropReport.Save();
        }

        /// <summary>
        /// Creates a link row with only the report and field IDs set.
        /// </summary>
        protected override void AddFieldToReport(ReportBaseRow report, Guid fieldID)
        {
            var cropReportField = new CropReportField(report.DBInfo);
            cropReportField.CropReportID = ((CropReport)report).CropReportID;
            cropReportField.FieldID = fieldID;
            cropReportField.Save();
        }

        /// <summary>
        /// Returns one Field per link, in link order.
        /// </summary>
        protected override List<CropRecordsClientDB.Field> GetFieldsOnReport(ReportBaseRow report)
        {
            List<CropRecordsClientDB.Field> fields = new List<Field>();

            foreach (var f in CropReport_Manager.CropReportFields((CropReport)report))
            {
                fields.Add(f.Field);
            }

            return fields;
        }

        /// <summary>
        /// Clears the multi-selection, refreshes its bindings and drops the single selected item,
        /// so a later command does not act on a stale field.
        /// </summary>
        private void ClearFieldsOnReportSelection()
        {
            ViewModelBase_Manager.ClearBindingList(FieldsOnReportSelectedItems);
            FieldsOnReportSelectedItems.ResetBindings();
            FieldsOnReportSelectedItem = null;
        }
    }
}

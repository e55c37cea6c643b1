/*
 * Shows the soil test print screen, which lists the farm's soil test reports, manages the fields
 * each report covers, and prints a chosen report in the Eldafen, AandL or a custom layout.
 * Overrides of the base view model's hooks do the soil-test-specific data work, using the
 * inherited farm, farmContact and dbinfo state. Each print command casts the selected row's report
 * and passes it, with PrintOptions and FieldArea, to PrintSoilTestReport, which builds the report
 * XML and hands it to the launcher on a background task. Custom printing takes two steps: one
 * command loads the contact's formats into a popup, and a second prints with the format picked
 * there.
 */
using DalbeZo.Views.Reports;
using DalbeZo.WPF;
using CropRecordsClientDB;
using CropRecordsPCL;
using CropRecordsPCL.Models;
using CropRecordsPCL.Reports;
using CropRecordsWPF;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Input;

namespace DalbeZo.Views.SoilTests.SoilTestPrintReportWPF;

[SRDITransient]
public class SoilTestPrintReport_ViewModel : PrintReport_ViewModelBase
{
    /// <summary>
    /// Holds the contact's saved custom formats for the choose-format popup, filled by
    /// RefreshData_PrintCustomPopup each time that popup opens.
    /// </summary>
    public BindingList<SoilTestReportFormat> CustomReportFormats { get; set; } = [];

    private readonly SoilTestReportXMLLoader _soilTestReportXmlLoader;
    private readonly ReportsLauncher _reportsLauncher;

    public SoilTestPrintReport_ViewModel(CropRecordsApp app, ClientDeviceUser clientDeviceUser, SoilTestReportXMLLoader soilTestReportXmlLoader, ReportsLauncher reportsLauncher)
        : base(app, clientDeviceUser)
    {

        _soilTestReportXmlLoader = soilTestReportXmlLoader;
        _reportsLauncher = reportsLauncher;
        // Sets the screen title and hides the base grid's fields column.
        HeaderText = "Soil Test Reports";
        ShowFieldsColumn = false;
    }

    private string fieldArea;
    /// <summary>
    /// Free-text field-area filter passed to every print as FieldAreaFilter; the help text asks for
    /// areas separated by semicolons.
    /// </summary>
    public string FieldArea
    {
        get => fieldArea;
        set
        {
            fieldArea = value;
            RaisePropertyChanged(nameof(FieldArea));
        }
    }

    private bool isFieldAreaVisible;
    /// <summary>
    /// Bound visibility of the field-area input, kept in step by the PrintOptions setter.
    /// </summary>
    public bool IsFieldAreasVisible
    {
        get => isFieldAreaVisible;
        set
        {
            isFieldAreaVisible = value;
            RaisePropertyChanged(nameof(IsFieldAreasVisible));
        }
    }

    private bool isPrintCustomReportEnabled;
    public bool IsPrintCustomReportEnabled
    {
        get => isPrintCustomReportEnabled;
        set
        {
            isPrintCustomReportEnabled = value;
            RaisePropertyChanged(nameof(IsPrintCustomReportEnabled));
        }
    }

    private bool isPrinting;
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
    /// Setting a format enables custom printing, and setting null disables it, so the print button
    /// cannot act without a chosen format.
    /// </summary>
    private SoilTestReportFormat customReportFormatsSelectedItem;
    public SoilTestReportFormat CustomReportFormatsSelectedItem
    {
        get => customReportFormatsSelectedItem;
        set
        {
            customReportFormatsSelectedItem = value;
            if (customReportFormatsSelectedItem == null)
            {
                IsPrintCustomReportEnabled = false;
                return;
            }
            IsPrintCustomReportEnabled = true;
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
    /// Starts at Both; only FieldArea makes the field-area input visible, and any other value hides
    /// it.
    /// </summary>
    private SoilTestSampleType printOptions = SoilTestSampleType.Both;
    public SoilTestSampleType PrintOptions
    {
        get => printOptions;
        set
        {
            printOptions = value;
            if (printOptions == SoilTestSampleType.FieldArea)
            {
                IsFieldAreasVisible = true;
            }
            else
            {
                IsFieldAreasVisible = false;
            }
            RaisePropertyChanged(nameof(PrintOptions));
        }
    }

    public ICommand HelpCommand
    {
        get { return new DelegateCommand(() => { MessageBox.Show("When FieldArea is selected enter field areas separated by semicolons ie Midslope;Knoll", "Help"); }); }
    }
    /// <summary>
    /// The Eldafen and AandL commands need a selected report row and pass a null format, so their
    /// report comment stays empty.
    /// </summary>
    public ICommand PrintEldafenCommand
    {
        get
        {
            return new DelegateCommand(() =>
                {
                    PrintSoilTestReport((SoilTestReport)ReportRowsSelectedItem.Report, SoilTestReportType.Eldafen, null, PrintOptions, FieldArea);
                });
        }
    }

    public ICommand PrintAandLCommand
    {
        get
        {
            return new DelegateCommand(() =>
            {
                PrintSoilTestReport((SoilTestReport)ReportRowsSelectedItem.Report, SoilTestReportType.AandL, null, PrintOptions, FieldArea);
            });
        }
    }

    /// <summary>
    /// Reloads the formats before showing the popup, so the list follows the current farmContact.
    /// </summary>
    public ICommand PrintCustomCommand
    {
        get
        {
            return new DelegateCommand(() =>
            {
                RefreshData_PrintCustomPopup();
                ShowChooseCustomReportPopup = true;
            });
        }
    }
    /// <summary>
    /// Closes the popup before printing, then prints with the format selected in it.
    /// </summary>
    public ICommand PrintCustomReportCommand
    {
        get
        {
            return new DelegateCommand(() =>
            {
                ShowChooseCustomReportPopup = false;
                PrintSoilTestReport((SoilTestReport)ReportRowsSelectedItem.Report, SoilTestReportType.Custom, CustomReportFormatsSelectedItem, PrintOptions, FieldArea);
            });
        }
    }

    /// <summary>
    /// Builds one grid row per soil test report on the farm, with the grower name taken from the
    /// report's farm contact or left empty when that contact record is not in the database.
    /// </summary>
    protected override List<PrintReport_ReportRow> GetReports()
    {
        List<PrintReport_ReportRow> reports = [];
        foreach (SoilTestReport r in Farm_Manager.SoilTestReports(farm))
        {
            string growerName = string.Empty;
            FarmContact farmContact = new(dbinfo, r.FarmContactID);
            if (farmContact.ExistsInDatabase)
            {
                growerName = farmContact.Contact.FullName;
            }
            PrintReport_ReportRow row = new(r, [], growerName);
            // Widens the row's column bound to "FieldName" to 500 when that column configuration
            // exists.
            ListColumn? growerNameColumn = row.FieldsOnReportListColumnConfiguration?.ListColumns?.FirstOrDefault(c => c.Binding == "FieldName");
            if (growerNameColumn != null)
            {
                growerNameColumn.Width = 500;
            }
            // Fills the row's field details now, so each row arrives already populated.
            RefreshFieldsOnReportRow(row);
            reports.Add(row);
        }
        return reports;
    }

    private bool showChooseCustomReportPopup;
    public bool ShowChooseCustomReportPopup
    {
        get => showChooseCustomReportPopup;
        set
        {
            showChooseCustomReportPopup = value;
            RaisePropertyChanged(nameof(ShowChooseCustomReportPopup));
        }
    }

    /// <summary>
    /// Closes both popups, so one command serves the fields popup and the custom format popup.
    /// </summary>
    public override ICommand ClosePopupCommand
    {
        get
        {
            return new DelegateCommand(() =>
            {
                ShowFieldsPopup = false;
                ShowChooseCustomReportPopup = false;
            });
        }
    }

    /// <summary>
    /// Rebuilds the row's detail list from the report's field links, adding one entry per link and
    /// naming it after its field.
    /// </summary>
    protected override void RefreshFieldsOnReportRow(PrintReport_ReportRow row)
    {
        Dictionary<Guid, string> fieldIDs = [];
        // Change events are switched off while the lists are cleared and refilled, then a single
        // ResetBindings tells bound controls to redraw once rather than once per item.
        row.ReportDetailsList.RaiseListChangedEvents = false;
        row.ReportFields.RaiseListChangedEvents = false;
        ViewModelBase_Manager.ClearBindingList(row.ReportDetailsList);
        ViewModelBase_Manager.ClearBindingList(row.ReportFields);

        // With no report the lists are left empty but still reset, so bound controls show the
        // empty state.
        if (row.Report != null)
        {
            foreach (SoilTestReportField reportField in SoilTestReport_Manager.SoilTestReportFields((SoilTestReport)row.Report))
            {
                if (!fieldIDs.ContainsKey(reportField.Field.FieldID))
                {
                    fieldIDs.Add(reportField.Field.FieldID, reportField.Field.FieldName);
                }

                row.ReportDetailsList.Add(new PrintReport_Field(reportField.Field.FieldName, reportField));
            }
        }
        row.ReportDetailsList.RaiseListChangedEvents = true;
        row.ReportDetailsList.ResetBindings();
        row.ReportFields.RaiseListChangedEvents = true;
        row.ReportFields.ResetBindings();
    }


    public override Type WPFViewType()
    {
        return typeof(SoilTestPrintReport_View);
    }

    /// <summary>
    /// Loads the current farm contact's soil test report formats into CustomReportFormats, using
    /// the same batched update as the other lists.
    /// </summary>
    private void RefreshData_PrintCustomPopup()
    {
        List<SoilTestReportFormat> reportFormats = Contact_Manager.SoilTestReportFormats(farmContact.Contact);

        CustomReportFormats.RaiseListChangedEvents = false;
        ViewModelBase_Manager.ClearBindingList(CustomReportFormats);
        foreach (SoilTestReportFormat reportFormat in reportFormats)
        {
            CustomReportFormats.Add(reportFormat);
        }
        CustomReportFormats.RaiseListChangedEvents = true;
        CustomReportFormats.ResetBindings();
    }



    /// <summary>
    /// Empties the bound lists before the base class disposes.
    /// </summary>
    public override void Dispose()
    {
        ViewModelBase_Manager.ClearBindingList(ReportRows);
        ViewModelBase_Manager.ClearBindingList(FieldsOnReportSelectedItems);
        ViewModelBase_Manager.ClearBindingList(FieldsNotOnReport);
        ViewModelBase_Manager.ClearBindingList(CustomReportFormats);

        base.Dispose();
    }

    /// <summary>
    /// Runs the whole print on a thread-pool task, so the caller returns as soon as the task starts
    /// and nothing waits for it.
    /// </summary>
    private void PrintSoilTestReport(SoilTestReport soilTestReport, SoilTestReportType soilTestReportType, SoilTestReportFormat soilTestReportFormat, SoilTestSampleType soilTestSampleType, string FieldAreaFilter)
    {
        Task t = new(() =>
            {
                try
                {
                    IsPrinting = true;
                    // Reloads the report so the print uses its latest saved data rather than the
                    // copy held by the row.
                    soilTestReport.Reload();
                    string ReportComment = "";
                    // A report comment is looked up only for custom prints; the other types pass
                    // an empty string.
                    if (soilTestReportFormat != null)
                    {
                        ReportComment = ISoilTestReportFormat_Manager.GetReportComment(soilTestReportFormat);
                    }
                    SoilTestReportXML soilTestReportXML =
                        _soilTestReportXmlLoader.LoadSoilTestReport(soilTestReportType, soilTestReport,
                            soilTestReportFormat, _clientDeviceUser, soilTestSampleType, FieldAreaFilter,
                            ReportComment);
                    // The XSL is generated after the XML is loaded and before the launcher turns
                    // the result into a PDF and opens it.
                    soilTestReportXML.GenerateXSL(soilTestReport, soilTestReportType, soilTestReportFormat);

                    _reportsLauncher.PrintAndLaunchPDF(soilTestReportXML);
                    soilTestReportXML.ReleaseResources();
                }
                finally
                {
                    // Clears the busy flag whether printing succeeds or throws.
                    IsPrinting = false;
                }
            });

        t.Start();
    }

    /// <summary>
    /// Creates and saves an empty soil test report owned by the current farm and farm contact.
    /// </summary>
    protected override void CreateReport()
    {
        SoilTestReport sR = new(farm.DBInfo);
        sR.FarmID = farm.FarmID;
        sR.FarmContactID = farmContact.FarmContactID;
        sR.Save();
    }

    /// <summary>
    /// Copies a report's format, data and version under the current farm and contact, then links
    /// the copy to the same fields as the source.
    /// </summary>
    protected override void DuplicateReport(ReportBaseRow report)
    {
        SoilTestReport nS = new(farm.DBInfo);
        nS.FarmID = farm.FarmID;
        nS.FarmContactID = farmContact.FarmContactID;

        SoilTestReport IR = (SoilTestReport)report;
        // A source described as "North" gives "North (Copy)"; a blank or whitespace description
        // gives "Copy".
        if (!string.IsNullOrWhiteSpace(IR.Description))
        {
            nS.Description = IR.Description + " (Copy)";
        }
        else
        {
            nS.Description = "Copy";
        }

        nS.Format = IR.Format;
        nS.ReportDataJSON = IR.ReportDataJSON;
        nS.ReportDataVersion = IR.ReportDataVersion;
        // The copy is saved before the loop, and its SoilTestReportID is then written into each
        // new field link.
        nS.Save();
        foreach (SoilTestReportField soilTestReportField in CropRecordsClientDB.SoilTestReport_Manager.SoilTestReportFields(IR))
        {
            SoilTestReportField newField = new(dbinfo);
            newField.SoilTestReportID = nS.SoilTestReportID;
            newField.FieldID = soilTestReportField.FieldID;
            newField.Save();
        }
        nS.Save();
    }

    /// <summary>
    /// Links a field to the report by saving a new SoilTestReportField row that holds both IDs.
    /// </summary>
    protected override void AddFieldToReport(ReportBaseRow report, Guid fieldID)
    {
        SoilTestReportField soilTestReportField = new(report.DBInfo);
        soilTestReportField.SoilTestReportID = ((SoilTestReport)report).SoilTestReportID;
        soilTestReportField.FieldID = fieldID;
        soilTestReportField.Save();
    }

    /// <summary>
    /// Returns the fields linked to the report, one per link, in the order the manager returns
    /// them.
    /// </summary>
    protected override List<Field> GetFieldsOnReport(ReportBaseRow report)
    {
        List<Field> fields = [];
        foreach (SoilTestReportField field in SoilTestReport_Manager.SoilTestReportFields((SoilTestReport)report))
        {
            fields.Add(field.Field);
        }

        return fields;
    }

    /// <summary>
    /// Builds the list of fields that can be added to the selected report, either all farm fields
    /// or only those planted in the previous, current and next crop years.
    /// </summary>
    protected override void RefreshData_FieldsPopup(bool viewAllFields)
    {
        List<Guid> FieldsToAdd = [];
        List<Field> NotOnReport = [];
        List<Guid> existingFieldIDs = [];

        foreach (Field field in GetFieldsOnReport(ReportRowsSelectedItem.Report))
        {
            existingFieldIDs.Add(field.FieldID);
        }

        // For a current year Y, the fields planted in Y-1, Y and Y+1 are collected; the year comes
        // from the local clock.
        int CurrentYear = DateTime.Now.Year;
        Farm_Desktop f = ReportRowsSelectedItem.Report.Farm;
        List<Field> fieldsThisYear = Farm_Manager.FieldsPlantedWithCropsInCropYear(f, CurrentYear);
        List<Field> fieldsNextYear = Farm_Manager.FieldsPlantedWithCropsInCropYear(f, CurrentYear + 1);
        List<Field> fieldsLastYear = Farm_Manager.FieldsPlantedWithCropsInCropYear(f, CurrentYear - 1);
        List<Field> allFields = f.Fields();
        List<Field> FieldsToCheck = [];
        if (viewAllFields)
        {
            FieldsToCheck.AddRange(allFields);
        }
        else
        {
            FieldsToCheck.AddRange(fieldsThisYear);
            FieldsToCheck.AddRange(fieldsNextYear);
            FieldsToCheck.AddRange(fieldsLastYear);
        }

        foreach (Field field in FieldsToCheck)
        {
            // Fields already on the report are skipped, and FieldsToAdd keeps a field planted in
            // several years from being listed more than once.
            if (!existingFieldIDs.Contains(field.FieldID))
            {
                if (!FieldsToAdd.Contains(field.FieldID))
                {
                    FieldsToAdd.Add(field.FieldID);
                    NotOnReport.Add(field);
                }
            }
        }

        FieldsNotOnReport.RaiseListChangedEvents = false;
        ViewModelBase_Manager.ClearBindingList(FieldsNotOnReport);

        foreach (Field field in NotOnReport)
        {
            PrintReport_FieldsNotOnReportRow nfnr = new();
            // Every candidate field starts selected in the popup.
            nfnr.RowSelected = true;
            nfnr.Field = field;
            FieldsNotOnReport.Add(nfnr);
        }

        FieldsNotOnReport.RaiseListChangedEvents = true;
        FieldsNotOnReport.ResetBindings();
    }
}

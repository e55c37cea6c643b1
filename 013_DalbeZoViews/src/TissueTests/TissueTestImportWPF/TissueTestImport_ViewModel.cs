/*
 * Imports tissue-test results from a CSV or Excel file. TissueTestImportCommand asks for a file,
 * and ImportTissueTests loads it as sheet data and hands it to a new TissueTestImporter. If the
 * columns validate, the parsed tests fill TissueTests and the results popup opens; otherwise the
 * mismatched columns are written to ImportLog. The importer and the parse result are kept in
 * fields, so ContinueCommand later saves that same result, or ClosePopupCommand dismisses it.
 * SetApp must be called before an import, because the import reads App.NavigationState.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Input;
using DalbeZo.Views.TissueTests.TissueTestsEditorWPF;
using DalbeZo.WPF;
using CropRecordsClientDB;
using CropRecordsClientDB.Helper.Excel;
using CropRecordsPCL;
using CropRecordsWPF;
using NLog;

namespace DalbeZo.Views.TissueTests.TissueTestImportWPF;

[SRDITransient]
public class TissueTestImport_ViewModel : ViewModelBase
{
    private bool showFieldsPopup;
    private CropRecordsClientDB.ClientDeviceUser clientDeviceUser;
    private Farm_Desktop farm;
    /// <summary>
    /// Names of fields matched by imported tests, gathered only when some sample IDs failed; the
    /// list can hold repeats.
    /// </summary>
    private List<string> _existingFieldNamesFromImport = new();
    private readonly ConcurrentQueue<string> statusMessages = new();
    private TissueTestImporter tissueTestImporter;
    /// <summary>
    /// Result of the last ImportCSV call; ContinueCommand saves it and SetSampleIdErrorMessage
    /// reads its list of problem tests.
    /// </summary>
    private TissueTestParseResult importParseResult;
    private object _selectedTissueTest;
    private bool isSampleIDNotFound;
    private string _sampleIdNotFoundMessage;
    private bool isContinueCommandEnabled;
    private string _listOfFieldsError;

    public BindingList<TissueTestViewRow> TissueTests { get; set; }
    public BindingList<string> ImportResults { get; set; } = new();
    public ListColumnConfiguration TissueTestsListColumnConfiguration { get; set; }

    public List<string> ExistingFieldNamesFromImport
    {
        get => _existingFieldNamesFromImport;
        set
        {
            _existingFieldNamesFromImport = value;
            RaisePropertyChanged(nameof(ExistingFieldNamesFromImport));
        }
    }

    public TissueTestImport_ViewModel()
    {
        HeaderText = "Import Tissue Tests";
        ImportLog = new BindingList<string>();

        var columns = ListColumn.LoadListColumns(typeof(TissueTestViewRow).GetProperties());
        // Adds a Sample ID text column that is not loaded from the properties of
        // TissueTestViewRow; Sort then orders it together with the loaded columns.
        columns.Add(new ListColumn("SampleID", "TextBox", "Sample ID", false, -2, 120, 0, null, null, false, typeof(string)));
        columns.Sort();

        // Every column is made read-only, and the columns bound to these four names are hidden, so
        // the grid only displays the parsed rows.
        foreach (var lc in columns)
        {
            lc.IsEditable = false;
            if (lc.Binding == "DeleteCheckBox" || lc.Binding == "FieldName" || lc.Binding == "FieldArea" ||
                lc.Binding == "TissueTestSampleName")
                lc.IsVisible = false;
        }

        TissueTestsListColumnConfiguration = new ListColumnConfiguration
        {
            ListColumns = columns
        };
        TissueTests = new BindingList<TissueTestViewRow>();
    }

    public ICommand ColumnCommand
    {
        get { return new RelayCommand<string>(ColumnClicked); }
    }

    private async Task ColumnClicked(string columnClicked)
    {
    }

    public BindingList<string> ImportLog { get; }

    public ICommand TissueTestImportCommand
    {
        get
        {
            return new DelegateCommand(() =>
            {
                // Each run starts with an empty log, and a cancelled dialog leaves only the
                // "Import Cancelled" line.
                ImportLog.Clear();
                try
                {
                    var openFileDialog = new Microsoft.Win32.OpenFileDialog
                    {
                        Filter = "(*.csv,*.xls,*.xlsx)|*.csv;*.xls;*.xlsx|All Files(*.*)|*.*",
                        FileName = ""
                    };
                    // ShowDialog returns a nullable bool, and GetValueOrDefault treats a null
                    // result the same as a cancel.
                    if (openFileDialog.ShowDialog().GetValueOrDefault())
                        ImportTissueTests(openFileDialog.FileName);
                    else
                        ImportLog.Add("Import Cancelled");

                    // The flag is set only by a successful parse that has problem tests, and it
                    // keeps its value until the next successful parse.
                    if (IsSampleIDNotFound)
                    {
                        SetExistingFieldsMessage();
                        SetSampleIdErrorMessage();
                    }
                }
                catch (Exception ex)
                {
                    LogManager.GetCurrentClassLogger().Error(ex, "Tissue test import failed");
                    // ImportTissueTests turns list notifications off while it fills the lists, so
                    // an exception part-way through would leave them off. Here they are turned
                    // back on and the bindings are reset, so the grid and the log show their
                    // current contents.
                    TissueTests.RaiseListChangedEvents = true;
                    TissueTests.ResetBindings();
                    ImportLog.RaiseListChangedEvents = true;
                    ImportLog.Add("Error: " + ex.Message);
                    ImportLog.ResetBindings();
                }
            });
        }
    }

    public ICommand ContinueCommand
    {
        get
        {
            return new DelegateCommand(() =>
            {
                // Saves the parse result kept from the last ImportTissueTests call; the file is
                // not read again.
                var result = tissueTestImporter.SaveImport(importParseResult);
                ImportLog.Add(result.Status);
                ImportLog.Add("Imported " + result.NumberImported + " Tissue Tests");
                ShowImportResultsPopup = false;
            });
        }
    }

    public ICommand ClosePopupCommand
    {
        get
        {
            return new DelegateCommand(() =>
            {
                ImportLog.Add("Import Cancelled");
                ShowImportResultsPopup = false;
            });
        }
    }

    public bool IsSampleIDNotFound
    {
        get => isSampleIDNotFound;
        set
        {
            isSampleIDNotFound = value;
            RaisePropertyChanged(nameof(IsSampleIDNotFound));
        }
    }

    public string SampleIdNotFoundMessage
    {
        get => _sampleIdNotFoundMessage;
        set
        {
            _sampleIdNotFoundMessage = value;
            RaisePropertyChanged(nameof(SampleIdNotFoundMessage));
        }
    }

    public string ListOfFieldsErrorMessage
    {
        get => _listOfFieldsError;
        set
        {
            _listOfFieldsError = value;
            RaisePropertyChanged(nameof(ListOfFieldsErrorMessage));
        }
    }

    public bool IsContinueCommandEnabled
    {
        get => isContinueCommandEnabled;
        set
        {
            isContinueCommandEnabled = value;
            RaisePropertyChanged(nameof(IsContinueCommandEnabled));
        }
    }

    public bool ShowImportResultsPopup
    {
        get => showFieldsPopup;
        set
        {
            showFieldsPopup = value;
            RaisePropertyChanged(nameof(ShowImportResultsPopup));
        }
    }

    public override Type WPFViewType()
    {
        return typeof(TissueTestImport_View);
    }

    public void SetApp(CropRecordsApp app)
    {
        App = app;
        farm = App.NavigationState.Farm;
    }

    public override void Dispose()
    {
        ViewModelBase_Manager.ClearBindingList(ImportLog);
        base.Dispose();
    }

    public void SetExistingFieldsMessage()
    {
        // Distinct removes repeated names; for example, North, North, East gives "List of fields
        // from import: North, East".
        var distinctlist = _existingFieldNamesFromImport.Distinct().ToList();
        var names = string.Join(", ", distinctlist);
        ListOfFieldsErrorMessage = "List of fields from import: " + names;
    }

    public void SetSampleIdErrorMessage()
    {

        //if bad test list add a message that there is a catistrophic error w the csv file
        if (importParseResult.RawImportResult.HasBadTestList)
        {
            SampleIdNotFoundMessage =
                "Tissue Tests not found In CSV file. Please ensure the CSV file contains valid Tissue Test Sample IDs and Data";
            return;
        }

        // Otherwise each problem sample ID is listed once; for example, tests with IDs A1, A1 and
        // B7 give "...exist for a field: A1, B7". If the chain is null, it falls back to an empty
        // list.
        var ids = importParseResult?.RawImportResult?.ProblematicTissueTests.Select(x => x.SampleID)
            .Distinct().ToList() ?? new List<string>();

        var idsString = string.Join(", ", ids);
        SampleIdNotFoundMessage = "Check to make sure these Sample IDs exist for a field: " + idsString;
    }

    private void ImportTissueTests(string filePath)
    {
        ViewModelBase_Manager.ClearBindingList(ImportLog);

        // The chosen file is loaded as sheet data, and a new importer is created for each import
        // using the navigation state's database info.
        var sheetData = ExcelToCSV.LoadCSVFile(filePath);

        tissueTestImporter = new TissueTestImporter(App.NavigationState.dbinfo);
        importParseResult = tissueTestImporter.ImportCSV(sheetData, App.NavigationState.FarmContactID, filePath,
            Path.GetFileName(filePath));

        if (importParseResult.ImportValidationResult.Succeeded)
        {
            ShowImportResultsPopup = true;
            // Continue is enabled only when no test was flagged as a problem, and
            // IsSampleIDNotFound is set to the opposite. For example, two problem tests turn
            // Continue off and turn on the not-found messages.
            IsContinueCommandEnabled = !importParseResult.RawImportResult.ProblematicTissueTests.Any();
            IsSampleIDNotFound = !IsContinueCommandEnabled;
            // Notifications are paused while the list is refilled, and a single ResetBindings
            // follows, so the grid redraws once rather than once per row.
            TissueTests.RaiseListChangedEvents = false;
            ViewModelBase_Manager.ClearBindingList(TissueTests);
            foreach (var testResult in importParseResult.RawImportResult.ImportedTissueTests)
            {
                TissueTests.Add(new TissueTestViewRow(testResult.TissueTest));
                // A test whose FieldID is not Guid.Empty was matched to a field; its name is
                // gathered only while problems exist, for the list-of-fields message.
                if (testResult.TissueTest.FieldID != Guid.Empty && IsSampleIDNotFound)
                    ExistingFieldNamesFromImport.Add(testResult.TissueTest.Field.FieldName);
            }

            TissueTests.RaiseListChangedEvents = true;
            TissueTests.ResetBindings();
        }
        else
        {
            ImportLog.RaiseListChangedEvents = false;
            ViewModelBase_Manager.ClearBindingList(ImportLog);
            ImportLog.Add("Error: Incorrect File Format");
            // Only columns whose headings do not match are logged, one line each, after the format
            // error line.
            foreach (var error in importParseResult.ImportValidationResult.Columns)
                if (!error.ColumnHeadingsMatch)
                    ImportLog.Add(error.ToString());

            ImportLog.RaiseListChangedEvents = true;
            ImportLog.ResetBindings();
        }
    }
}

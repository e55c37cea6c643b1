/*
 * Turns a sample soil test file (CSV or Excel) into an editable import format definition and
 * checks it against the same file. Selecting a file reads and cleans it into _csvContent. Building
 * sends a column-capped copy to the server, patches the returned JSON, loads it as _currentFormat
 * and mirrors its columns into FormatColumns for grid editing. Saving and test import both copy
 * grid edits back into _currentFormat first, then either write JSON plus a text mapping summary or
 * reimport the file and match each result to database columns. Button availability and panel
 * visibility are computed properties that the field setters refresh by raising change
 * notifications for their dependents.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Text;
using System.Text.Json;
using System.Text.Json.Nodes;
using System.Threading.Tasks;
using System.Windows.Input;
using CropRecordsClientDB;
using CropRecordsClientDB.Helper.Excel;
using CropRecordsPCL;
using CropRecordsPCL.Models.SoilTest.ImportSoftCoded;
using CropRecordsPCL.Models.SoilTest.ImportSoftCoded.Models;
using CropRecordsPCL.ServerConnection;
using CropRecordsWPF;

namespace DalbeZo.Views.Admin.SoilTests.CustomFormatCreator
{
    /// <summary>
    /// ViewModel for the Soil Test Custom Format Creator tool.
    /// Allows testing AI-generated format definitions against sample CSV files.
    /// </summary>
    [SRDITransient]
    public class SoilTestCustomFormatCreator_ViewModel : ViewModelBase
    {
        private readonly ClientDeviceUser _clientDeviceUser;
        /// <summary>
        /// Passed to CreateSoilTestFormatAsync as the connection for the format detection request.
        /// </summary>
        private readonly CropRecordsPCL.ServerConnection.MELLAREXServerConnection _serverConnection;
        /// <summary>
        /// Null until a build succeeds. After loading, ResolveDynamicUnits and SyncFormatFromUI
        /// change it in place, and saving serializes it as it stands at that moment.
        /// </summary>
        private SoilTestFormat? _currentFormat;
        /// <summary>
        /// Role and nutrient choices, fetched once here and handed to every column display row
        /// built from this view model.
        /// </summary>
        private List<RoleOrNutrientOption> _roleAndNutrientOptions;
        /// <summary>
        /// Cleaned text of the selected file; empty means no file is loaded, which keeps
        /// CanBuildWithAi false. Since this is a plain field and not a property, whoever writes it
        /// must raise CanBuildWithAi by hand.
        /// </summary>
        private string _csvContent = "";

        /// <inheritdoc />
        public override Type WPFViewType() => typeof(SoilTestCustomFormatCreatorWPF);

        /// <summary>
        /// Initializes a new instance of the SoilTestCustomFormatCreator_ViewModel.
        /// </summary>
        public SoilTestCustomFormatCreator_ViewModel(
            ClientDeviceUser clientDeviceUser,
            CropRecordsPCL.ServerConnection.MELLAREXServerConnection serverConnection)
        {
            this._clientDeviceUser = clientDeviceUser;
            this._serverConnection = serverConnection;
            HeaderText = "Soil Test Custom Format Creator";
            FormatColumns = new ObservableCollection<SoilTestCustomFormatCreatorFormatColumnDisplay>();
            ImportedSamples = new ObservableCollection<SoilTestCustomFormatCreatorImportedSampleDisplay>();
            // Fetched at construction, so every format built in this view model's lifetime offers
            // the same option list.
            _roleAndNutrientOptions = SoilTestDBColumnParser.GetRoleAndNutrientOptions();
        }

        #region Properties

        private string _statusMessage = "Ready - Select a CSV file to analyze";

        /// <summary>
        /// Gets or sets the status message displayed to the user.
        /// </summary>
        public string StatusMessage
        {
            get => _statusMessage;
            set => SetProperty(ref _statusMessage, value);
        }

        private string _selectedFilePath = "";

        /// <summary>
        /// Gets or sets the path to the selected CSV file.
        /// </summary>
        public string SelectedFilePath
        {
            get => _selectedFilePath;
            set
            {
                // SetProperty reports whether the value changed. SelectedFileName is derived from
                // this path and has no setter of its own, so its change is raised here and only on
                // a real change.
                if (SetProperty(ref _selectedFilePath, value))
                {
                    RaisePropertyChanged(nameof(SelectedFileName));
                }
            }
        }

        /// <summary>
        /// Gets the filename portion of the selected file path.
        /// </summary>
        public string SelectedFileName => string.IsNullOrEmpty(_selectedFilePath) ? "" : Path.GetFileName(_selectedFilePath);

        private string _lab = "";

        /// <summary>
        /// Gets or sets the lab name.
        /// </summary>
        public string Lab
        {
            get => _lab;
            set => SetProperty(ref _lab, value);
        }

        private string _region = "";

        /// <summary>
        /// Gets or sets the region name.
        /// </summary>
        public string Region
        {
            get => _region;
            set => SetProperty(ref _region, value);
        }

        private bool _isLoading;

        /// <summary>
        /// Gets or sets whether an async operation is in progress.
        /// </summary>
        public bool IsLoading
        {
            get => _isLoading;
            set
            {
                // CanBuildWithAi, CanTestImport, CanSaveFormat and HasNoFormat all read
                // _isLoading, so each is refreshed whenever loading starts or stops.
                if (SetProperty(ref _isLoading, value))
                {
                    RaisePropertyChanged(nameof(CanBuildWithAi));
                    RaisePropertyChanged(nameof(CanTestImport));
                    RaisePropertyChanged(nameof(CanSaveFormat));
                    RaisePropertyChanged(nameof(HasNoFormat));
                }
            }
        }

        private bool _hasFormat;

        /// <summary>
        /// Gets or sets whether a format has been generated.
        /// </summary>
        public bool HasFormat
        {
            get => _hasFormat;
            set
            {
                // The three properties that read _hasFormat are refreshed so the command buttons
                // and the placeholder message follow a build or a new file selection.
                if (SetProperty(ref _hasFormat, value))
                {
                    RaisePropertyChanged(nameof(HasNoFormat));
                    RaisePropertyChanged(nameof(CanTestImport));
                    RaisePropertyChanged(nameof(CanSaveFormat));
                }
            }
        }

        /// <summary>
        /// Gets whether the AI build command can be executed.
        /// </summary>
        public bool CanBuildWithAi => !string.IsNullOrEmpty(_csvContent) && !IsLoading;

        /// <summary>
        /// Gets whether the test import command can be executed.
        /// </summary>
        public bool CanTestImport => HasFormat && !IsLoading;

        /// <summary>
        /// Gets whether the save format command can be executed.
        /// </summary>
        public bool CanSaveFormat => HasFormat && !IsLoading;

        /// <summary>
        /// Gets whether to show the "no format" message.
        /// </summary>
        public bool HasNoFormat => !_hasFormat && !_isLoading && string.IsNullOrEmpty(_errorDetail);

        private string _errorDetail = "";

        /// <summary>
        /// Gets or sets an error detail message for display below the action buttons.
        /// </summary>
        public string ErrorDetail
        {
            get => _errorDetail;
            set
            {
                // HasNoFormat also reads _errorDetail, so setting an error hides the placeholder
                // message and clearing it brings the placeholder back.
                if (SetProperty(ref _errorDetail, value))
                {
                    RaisePropertyChanged(nameof(HasError));
                    RaisePropertyChanged(nameof(HasNoFormat));
                }
            }
        }

        /// <summary>
        /// Gets whether there is an error to display.
        /// </summary>
        public bool HasError => !string.IsNullOrEmpty(_errorDetail);

        private bool _hasImportedSamples;

        /// <summary>
        /// Gets or sets whether import test has been run.
        /// </summary>
        public bool HasImportedSamples
        {
            get => _hasImportedSamples;
            set
            {
                // ShowImportResults is true when samples exist or warnings exist, so it is raised
                // here and also from the ImportWarnings setter.
                if (SetProperty(ref _hasImportedSamples, value))
                {
                    RaisePropertyChanged(nameof(ShowImportResults));
                }
            }
        }

        /// <summary>
        /// Gets whether to show import results (samples or warnings only).
        /// </summary>
        public bool ShowImportResults => _hasImportedSamples || HasImportWarnings;

        private int _totalSamples;

        /// <summary>
        /// Gets or sets the total number of samples imported.
        /// </summary>
        public int TotalSamples
        {
            get => _totalSamples;
            set => SetProperty(ref _totalSamples, value);
        }

        private int _totalResults;

        /// <summary>
        /// Gets or sets the total number of results imported.
        /// </summary>
        public int TotalResults
        {
            get => _totalResults;
            set => SetProperty(ref _totalResults, value);
        }

        private int _totalMatched;

        /// <summary>
        /// Gets or sets the number of results matched to database columns.
        /// </summary>
        public int TotalMatched
        {
            get => _totalMatched;
            set => SetProperty(ref _totalMatched, value);
        }

        private int _totalUnmatched;

        /// <summary>
        /// Gets or sets the number of results not matched to database columns.
        /// </summary>
        public int TotalUnmatched
        {
            get => _totalUnmatched;
            set => SetProperty(ref _totalUnmatched, value);
        }

        private double _matchPercentage;

        /// <summary>
        /// Gets or sets the percentage of results that were matched.
        /// </summary>
        public double MatchPercentage
        {
            get => _matchPercentage;
            // MatchPercentageDisplay formats this with one decimal place, for example 75 becomes
            // "75.0%". It has no change notification of its own, so the test import raises it
            // after setting this value.
            set => SetProperty(ref _matchPercentage, value);
        }

        /// <summary>
        /// Gets the match percentage formatted for display.
        /// </summary>
        public string MatchPercentageDisplay => $"{MatchPercentage:F1}%";

        private string _importWarnings = "";

        /// <summary>
        /// Gets or sets the import warnings text.
        /// </summary>
        public string ImportWarnings
        {
            get => _importWarnings;
            set
            {
                // Both HasImportWarnings and ShowImportResults read this text, so a warnings-only
                // import still shows the results panel.
                if (SetProperty(ref _importWarnings, value))
                {
                    RaisePropertyChanged(nameof(HasImportWarnings));
                    RaisePropertyChanged(nameof(ShowImportResults));
                }
            }
        }

        /// <summary>
        /// Gets whether there are import warnings to display.
        /// </summary>
        public bool HasImportWarnings => !string.IsNullOrEmpty(_importWarnings);

        private string _detectedLab = "";

        /// <summary>
        /// Gets or sets the lab detected by AI.
        /// </summary>
        public string DetectedLab
        {
            get => _detectedLab;
            set => SetProperty(ref _detectedLab, value);
        }

        private string _confidence = "";

        /// <summary>
        /// Gets or sets the confidence level of the detection.
        /// </summary>
        public string Confidence
        {
            get => _confidence;
            set => SetProperty(ref _confidence, value);
        }

        /// <summary>
        /// Gets a one-liner structural summary of the format for display under the google sheet view label.
        /// </summary>
        public string FormatStructureSummary => _currentFormat == null ? "" : 
            string.Join("  |  ", new List<string> {
                $"Header: row {_currentFormat.HeaderRowIndex}",
                _currentFormat.UnitRowIndex.HasValue ? $"Units: row {_currentFormat.UnitRowIndex.Value}" : null!,
                $"Data starts: row {_currentFormat.GetDataStartRowIndex()}"
            }.Where(s => s != null));

        private ObservableCollection<string> _analysisNotes = new ObservableCollection<string>();

        /// <summary>
        /// Gets or sets notes about the file structure from AI analysis.
        /// </summary>
        public ObservableCollection<string> AnalysisNotes
        {
            get => _analysisNotes;
            set => SetProperty(ref _analysisNotes, value);
        }

        private ObservableCollection<string> _analysisWarnings = new ObservableCollection<string>();

        /// <summary>
        /// Gets or sets warnings about potential issues from AI analysis.
        /// </summary>
        public ObservableCollection<string> AnalysisWarnings
        {
            get => _analysisWarnings;
            set => SetProperty(ref _analysisWarnings, value);
        }

        private string _formatJson = "";

        /// <summary>
        /// Gets or sets the format definition as JSON string.
        /// </summary>
        public string FormatJson
        {
            get => _formatJson;
            set => SetProperty(ref _formatJson, value);
        }

        /// <summary>
        /// Gets the collection of format columns for editing.
        /// </summary>
        public ObservableCollection<SoilTestCustomFormatCreatorFormatColumnDisplay> FormatColumns { get; }

        /// <summary>
        /// Gets the collection of imported sample data for viewing.
        /// </summary>
        public ObservableCollection<SoilTestCustomFormatCreatorImportedSampleDisplay> ImportedSamples { get; }

        #endregion

        #region Commands

        /// <summary>
        /// Command to select a CSV file for analysis.
        /// </summary>
        public ICommand SelectFileCommand => new DelegateCommand(() =>
        {
            // Accepts CSV and both Excel extensions. Excel files are converted to CSV text before
            // parsing.
            var dialog = new Microsoft.Win32.OpenFileDialog
            {
                Filter = "Soil Test Files (*.csv,*.xls,*.xlsx)|*.csv;*.xls;*.xlsx",
                Title = "Select Soil Test File"
            };

            // ShowDialog returns a nullable bool, and only an explicit true (the user confirmed a
            // file) is acted on.
            if (dialog.ShowDialog() == true)
            {
                try
                {
                    SelectedFilePath = dialog.FileName;
                    // The extension is lowercased so that names such as "FILE.XLSX" take the Excel
                    // branch.
                    var ext = Path.GetExtension(dialog.FileName).ToLower();
                    string text;
                    if (ext == ".xls" || ext == ".xlsx")
                    {
                        // The Excel converter writes to a file path, so a temporary file holds the
                        // CSV. The finally block removes it even when conversion or reading
                        // throws, and any error from the delete itself is ignored.
                        var tempCsv = Path.GetTempFileName();
                        try
                        {
                            ExcelToCSV.SaveAsCsv(dialog.FileName, tempCsv);
                            text = File.ReadAllText(tempCsv);
                        }
                        finally
                        {
                            if (File.Exists(tempCsv))
                            {
                                try { File.Delete(tempCsv); } catch { }
                            }
                        }
                    }
                    else
                    {
                        text = File.ReadAllText(dialog.FileName);
                    }

                    // The file text is parsed into rows and then cleaned. The cleaner reports how
                    // many preamble rows, blank rows and left columns it dropped.
                    var csvParser = new CsvParser();
                    var preprocessor = new CsvPreprocessor();
                    var parsed = csvParser.ParseAll(text);
                    var cleanResult = preprocessor.Clean(parsed);
                    // Store the full preprocessed content (unlimited columns)
                    // CapColumns is only applied when sending to AI in BuildFormatWithAiAsync
                    _csvContent = csvParser.ToCsvString(cleanResult.Rows);
                    // _csvContent is a field and not a property, so the Build button's
                    // availability is raised explicitly once new content is stored.
                    RaisePropertyChanged(nameof(CanBuildWithAi));
                    string cleanedInfo = "";
                    // The cleaning summary is only built while a debugger is attached. For
                    // example, 2 preamble rows and 1 blank row removed give " — 2 preamble rows
                    // removed, 1 blank row removed"; zero counts are left out and a count of 1
                    // uses the singular.
                    if (System.Diagnostics.Debugger.IsAttached)
                    {
                        var cleaned = new List<string>();
                        if (cleanResult.PreambleRowsRemoved > 0)
                            cleaned.Add($"{cleanResult.PreambleRowsRemoved} preamble row{(cleanResult.PreambleRowsRemoved == 1 ? "" : "s")} removed");
                        if (cleanResult.BlankRowsRemoved > 0)
                            cleaned.Add($"{cleanResult.BlankRowsRemoved} blank row{(cleanResult.BlankRowsRemoved == 1 ? "" : "s")} removed");
                        if (cleanResult.LeftColumnsRemoved > 0)
                            cleaned.Add($"{cleanResult.LeftColumnsRemoved} left column{(cleanResult.LeftColumnsRemoved == 1 ? "" : "s")} removed");
                        if (cleaned.Count > 0)
                            cleanedInfo = " — " + string.Join(", ", cleaned);
                    }
                    StatusMessage = $"File loaded: {Path.GetFileName(dialog.FileName)}{cleanedInfo}";

                    // Clear any existing format data since we have a new file
                    Lab = "";
                    // A new file invalidates everything derived from the previous one: lab and
                    // region hints, the format flag, the column grid and the import results are
                    // all reset.
                    Region = "";
                    HasFormat = false;
                    HasImportedSamples = false;
                    FormatColumns.Clear();
                    ImportedSamples.Clear();
                }
                catch (IOException)
                {
                    // IOException is caught before the general handler so a locked file gets a
                    // specific message. Both handlers clear the selected path, which also blanks
                    // SelectedFileName.
                    StatusMessage = "Unable to read file - it may be open in another program. Please close it and try again.";
                    SelectedFilePath = "";
                }
                catch (Exception ex)
                {
                    StatusMessage = "Unable to read file: " + ex.Message;
                    SelectedFilePath = "";
                }
            }
        });

        /// <summary>
        /// Command to build format using AI.
        /// </summary>
        public ICommand BuildWithAiCommand => new DelegateCommand(async () =>
        {
            // The command can run even when the button binding would have disabled it, so empty
            // content is checked again here.
            if (string.IsNullOrEmpty(_csvContent))
            {
                StatusMessage = "Please select a CSV file first";
                return;
            }

            await BuildFormatWithAiAsync();
        });

        /// <summary>
        /// Command to save the current format definition to file.
        /// </summary>
        public ICommand SaveFormatCommand => new DelegateCommand(async () =>
        {
            // Both a loaded format and its JSON text must exist before anything is saved.
            if (_currentFormat == null || string.IsNullOrEmpty(FormatJson))
            {
                StatusMessage = "No format to save";
                return;
            }

            var dialog = new Microsoft.Win32.SaveFileDialog
            {
                Filter = "JSON Files (*.json)|*.json",
                FileName = $"{_currentFormat.FormatId}.json",
                Title = "Save Format Definition"
            };

            // Only a confirmed dialog saves anything. Grid edits are synced first so the written
            // JSON reflects what the user sees.
            if (dialog.ShowDialog() == true)
            {
                // Sync any user changes from the datagrid before saving
                SyncFormatFromUI();
                // camelCase names, nulls omitted and read-only properties skipped.
                // ResolveDynamicUnits uses the same options, so both produce the same JSON shape.
                FormatJson = JsonSerializer.Serialize(_currentFormat, new JsonSerializerOptions
                {
                    WriteIndented = true,
                    PropertyNamingPolicy = JsonNamingPolicy.CamelCase,
                    DefaultIgnoreCondition = System.Text.Json.Serialization.JsonIgnoreCondition.WhenWritingNull,
                    IgnoreReadOnlyProperties = true
                });
                await File.WriteAllTextAsync(dialog.FileName, FormatJson);

                // Save human-readable mapping summary alongside the JSON
                var summaryPath = Path.ChangeExtension(dialog.FileName, ".mapping.txt");
                // Path.ChangeExtension replaces the last extension, so a chosen file "abc.json"
                // gets a companion "abc.mapping.txt" beside it. The summary is built from the grid
                // rows, not from the JSON.
                var summary = BuildMappingSummary();
                await File.WriteAllTextAsync(summaryPath, summary);

                // Both files are written with WriteAllTextAsync, which overwrites any existing
                // file of the same name.
                StatusMessage = $"Format saved to: {dialog.FileName}  (mapping summary: {Path.GetFileName(summaryPath)})";
            }
        });

        /// <summary>
        /// Command to test import with the current format.
        /// </summary>
        public ICommand TestImportCommand => new DelegateCommand(async () =>
        {
            // A loaded format and file content are required. TestImportAsync also needs the
            // original file to still exist on disk.
            if (_currentFormat == null || string.IsNullOrEmpty(_csvContent))
            {
                StatusMessage = "No format or CSV content available";
                return;
            }

            await TestImportAsync();
        });

        #endregion

        #region Methods
        /// <summary>
        /// Runs the whole detection flow: cap the columns and send, check the response in stages,
        /// patch the JSON, load the typed format, resolve units, then fill the grid. Each failed
        /// stage sets both StatusMessage and ErrorDetail and returns early, and the finally block
        /// always clears IsLoading.
        /// </summary>
        private async Task BuildFormatWithAiAsync()
        {
            try
            {
                // IsLoading disables the build, test and save commands while this runs. The old
                // error, grid rows, notes and warnings are cleared so nothing stale stays on
                // screen.
                IsLoading = true;
                ErrorDetail = "";
                StatusMessage = "Analyzing file format...";
                FormatColumns.Clear();
                AnalysisNotes.Clear();
                AnalysisWarnings.Clear();

                // Cap columns before sending to AI
                var displayParser = new CsvParser();
                // parsedFull keeps every column and is used later for header lookups. Only the
                // copy sent to the server is capped at 100 columns, so header positions beyond the
                // cap are still available to the later steps.
                var parsedFull = displayParser.ParseAll(_csvContent);
                var cappedRows = CsvPreprocessor.CapColumns(parsedFull, 100);
                var cappedContent = displayParser.ToCsvString(cappedRows);

                // With a debugger attached, the full content and the capped content are written to
                // the desktop for comparison. Any failure while writing is ignored.
                if (System.Diagnostics.Debugger.IsAttached)
                {
                    try
                    {
                        var desktop = Environment.GetFolderPath(Environment.SpecialFolder.DesktopDirectory);
                        File.WriteAllText(Path.Combine(desktop, "debug_ai_csvContent.csv"), _csvContent);
                        File.WriteAllText(Path.Combine(desktop, "debug_ai_sentToAi.csv"), cappedContent);
                    }
                    catch { }
                }

                // Blank or whitespace-only Lab and Region values are sent as null rather than as
                // empty strings.
                var result = await CreateSoilTestFormatRequest.CreateSoilTestFormatAsync(
                    _serverConnection,
                    cappedContent,
                    string.IsNullOrWhiteSpace(Lab) ? null : Lab,
                    string.IsNullOrWhiteSpace(Region) ? null : Region);

                // The response is checked in order: no result at all, then a server error message,
                // then a missing format section, then JSON that does not parse, then a structural
                // validation failure.
                if (result == null)
                {
                    StatusMessage = "AI Error: No response from server";
                    ErrorDetail = "The server did not return a result.\n\nClick 'Detect Format' to try again.";
                    return;
                }

                if (!string.IsNullOrEmpty(result.ErrorMessage))
                {
                    StatusMessage = "AI Error: " + result.ErrorMessage;
                    ErrorDetail = result.ErrorMessage + "\n\nClick 'Detect Format' to try again.";
                    return;
                }

                if (string.IsNullOrEmpty(result.FormatJson))
                {
                    StatusMessage = "AI Error: Response missing format";
                    ErrorDetail = "The AI response was missing the format section.\n\nClick 'Detect Format' to try again.";
                    return;
                }

                // Parse format JSON
                JsonNode? formatNode = null;
                try
                {
                    formatNode = JsonNode.Parse(result.FormatJson);
                }
                catch (JsonException ex)
                {
                    StatusMessage = "AI Error: Invalid format JSON";
                    ErrorDetail = "The format JSON could not be parsed.\n\n" + ex.Message + "\n\nClick 'Detect Format' to try again.";
                    return;
                }

                // Validate format structure
                var formatValidationError = SoilTestCustomFormatCreatorFormatValidator.ValidateFormatStructure(formatNode!);
                // The validator returns null when the structure is acceptable and an error text
                // otherwise.
                if (formatValidationError != null)
                {
                    StatusMessage = "AI Error: " + formatValidationError;
                    ErrorDetail = formatValidationError + "\n\nClick 'Detect Format' to try again.";
                    return;
                }

                // Missing detection values show as "Unknown" and "?" instead of blank text.
                DetectedLab = result.LabIdentified ?? "Unknown";
                Confidence = result.Confidence ?? "?";

                // The notes and warnings collections are updated inside RunOnUIThread, which is
                // the same path used for the other bound collections below.
                RunOnUIThread(() =>
                {
                    AnalysisNotes.Clear();
                    foreach (var n in result.Notes) AnalysisNotes.Add(n);
                    AnalysisWarnings.Clear();
                    foreach (var w in result.Warnings) AnalysisWarnings.Add(w);
                });

                // The header row index comes from the AI JSON and falls back to 0 when the value
                // is absent. A non-integer value makes GetValue throw, which lands in the outer
                // catch.
                var headerRowIndex = formatNode!["headerRowIndex"]?.GetValue<int>() ?? 0;
                // The bound check protects against an index past the end of the cleaned rows. When
                // it fails, header filling and column padding are both skipped.
                if (headerRowIndex < parsedFull.Count)
                    AssignHeadersAndMarkUnmapped(formatNode, parsedFull[headerRowIndex]);

                // Add unmapped entries for header columns beyond what the AI returned
                if (headerRowIndex < parsedFull.Count)
                {
                    var headerRow = parsedFull[headerRowIndex];
                    var cols = formatNode["columns"]?.AsArray();
                    if (cols != null)
                    {
                        // Pads the columns array up to the header row's width. For example, 5
                        // returned entries against an 8-cell header row add entries 5, 6 and 7,
                        // each with its raw header and role "NotImported".
                        for (var ei = cols.Count; ei < headerRow.Count; ei++)
                        {
                            cols.Add(new JsonObject
                            {
                                ["header"] = headerRow[ei],
                                ["role"] = "NotImported"
                            });
                        }
                    }
                }

                // Assign a new formatId and version
                formatNode["formatId"] = Guid.NewGuid().ToString();
                // Every build gets a fresh GUID and version 1, whatever the AI returned. The save
                // dialog also uses this GUID as the default file name.
                formatNode["version"] = 1;

                // The patched node is written as indented JSON and then loaded through
                // FormatLoader, so the typed _currentFormat and FormatJson start out matching.
                FormatJson = formatNode.ToJsonString(new JsonSerializerOptions { WriteIndented = true });

                var loader = new FormatLoader();
                // Unit resolution needs the typed columns, and it rewrites FormatJson only when it
                // changes a header.
                _currentFormat = loader.LoadFromJson(FormatJson);

                // Resolve unit headers from CSV data
                ResolveDynamicUnits(parsedFull);

                // Update UI on the UI thread
                RunOnUIThread(() =>
                {
                    // Display rows are numbered 0, 1, 2 and so on in column order.
                    // SyncFormatFromUI and the NotImported lookup both rely on row i matching
                    // Columns[i] and CSV cell i.
                    FormatColumns.Clear();
                    var index = 0;
                    foreach (var col in _currentFormat.Columns)
                    {
                        // Only a fixed unit source produces a unit for display; any other unit
                        // source leaves the cell empty.
                        var unit = "";
                        if (col.Unit is FixedUnitSource fixedUnit)
                            unit = SoilTestDBColumnParser.NormalizeUnit(fixedUnit.Unit!);

                        // Normalize method for display
                        var method = SoilTestDBColumnParser.NormalizeMethod(col.Method ?? "");

                        // Show n/a for roles, actual value for nutrients
                        var nutrient = !string.IsNullOrEmpty(col.Role) || string.IsNullOrEmpty(col.Nutrient)
                            ? "n/a" : col.Nutrient;

                        // Columns that carry a role, or that have no nutrient, show "n/a" as their
                        // nutrient. CheckForDuplicateMappings is passed into each row as a
                        // callback.
                        var display = new SoilTestCustomFormatCreatorFormatColumnDisplay(_roleAndNutrientOptions, CheckForDuplicateMappings)
                        {
                            Index = index++,
                            Header = col.PrimaryHeader,
                            RawRole = col.Role ?? "",
                            RawNutrient = nutrient,
                            RawMethod = method,
                            RawUnit = unit,
                            RawMapsTo = col.MapsTo ?? ""
                        };
                        // Runs after the initializer has set every Raw* value on the row.
                        display.AutoSelectFromRaw();
                        FormatColumns.Add(display);
                    }
                    // Duplicate detection runs once, after all rows exist, since it compares rows
                    // against each other.
                    CheckForDuplicateMappings();
                });

                // HasFormat enables test and save. FormatStructureSummary reads _currentFormat and
                // is raised by hand; for example, a header row of 0 and a unit row of 1 produce
                // "Header: row 0  |  Units: row 1  |  Data starts: row " followed by the value of
                // GetDataStartRowIndex.
                HasFormat = true;
                RaisePropertyChanged(nameof(FormatStructureSummary));
                // Measurements are counted as columns with a non-empty nutrient. Role columns and
                // unmapped columns are counted only in the total.
                var resultsColumns = _currentFormat.Columns.Count(c => !string.IsNullOrEmpty(c.Nutrient));
                StatusMessage = $"Format generated: {_currentFormat.DisplayName} - {_currentFormat.Columns.Count} columns, {resultsColumns} measurements";
            }
            catch (Exception ex)
            {
                // Any exception from parsing, loading or unit resolution ends up here with the
                // same retry hint as the staged errors.
                StatusMessage = "Error: " + ex.Message;
                ErrorDetail = ex.Message + "\n\nClick 'Detect Format' to try again.";
            }
            finally
            {
                // Runs on every exit path, including the early returns, so the commands are always
                // re-enabled.
                IsLoading = false;
            }
        }

        /// <summary>
        /// Reads the unit row from the CSV data and turns each column without a composite
        /// header into a composite header of its primary header and unit value.
        /// </summary>
        private void ResolveDynamicUnits(List<List<string>> parsedFull)
        {
            // Nothing happens without a format, without a unit row index, or when that index is
            // past the parsed rows.
            if (_currentFormat == null) return;
            if (!_currentFormat.UnitRowIndex.HasValue) return;
            if (_currentFormat.UnitRowIndex.Value >= parsedFull.Count) return;

            var unitRow = parsedFull[_currentFormat.UnitRowIndex.Value];
            var changed = false;
            // Columns and unit cells are paired by position, and the loop stops at whichever list
            // is shorter.
            for (var i = 0; i < _currentFormat.Columns.Count && i < unitRow.Count; i++)
            {
                var col = _currentFormat.Columns[i];
                // Columns that already have a composite header keep it unchanged.
                if (col.HasCompositeHeader) continue;

                // A unit cell " U " becomes the header pair [primary header, "U"]. A blank cell
                // still produces a pair, with an empty unit part.
                var unitVal = unitRow[i].Trim();
                col.Header = new List<string?> { col.PrimaryHeader, unitVal };
                changed = true;
            }
            // FormatJson is regenerated only when at least one header changed, so the text shown
            // matches the updated model.
            if (changed)
            {
                // Regenerate FormatJson from the updated format
                FormatJson = JsonSerializer.Serialize(_currentFormat, new JsonSerializerOptions
                {
                    WriteIndented = true,
                    PropertyNamingPolicy = JsonNamingPolicy.CamelCase,
                    DefaultIgnoreCondition = System.Text.Json.Serialization.JsonIgnoreCondition.WhenWritingNull,
                    IgnoreReadOnlyProperties = true
                });
            }
        }

        /// <summary>
        /// Syncs UI changes from the datagrid back into currentFormat.
        /// </summary>
        private void SyncFormatFromUI()
        {
            // With no format loaded there is nothing to sync to.
            if (_currentFormat == null) return;

            // Rows are paired with format columns by position and the loop stops at the shorter
            // list. This holds as long as the grid is built in Columns order.
            for (var i = 0; i < _currentFormat.Columns.Count && i < FormatColumns.Count; i++)
            {
                var col = _currentFormat.Columns[i];
                var display = FormatColumns[i];

                // A row with no selection leaves its format column untouched.
                if (display.SelectedRoleOrNutrient != null)
                {
                    // Choosing a role removes every measurement field, so a column can never carry
                    // both a role and a nutrient.
                    if (display.SelectedRoleOrNutrient.IsRole)
                    {
                        col.Role = display.SelectedRoleOrNutrient.Value;
                        col.Nutrient = null;
                        col.Method = null;
                        col.Unit = null;
                    }
                    else
                    {
                        // Choosing a nutrient clears the role. An empty method is stored as null,
                        // and an empty unit leaves the column's existing unit source in place.
                        col.Role = null;
                        col.Nutrient = display.RawNutrient;
                        col.Method = !string.IsNullOrEmpty(display.RawMethod) ? display.RawMethod : null;
                        if (!string.IsNullOrEmpty(display.RawUnit))
                        {
                            col.Unit = new FixedUnitSource { Unit = display.RawUnit };
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Builds a human-readable summary of header-to-SampleResults column mappings.
        /// </summary>
        private string BuildMappingSummary()
        {
            // The summary starts with the format id and a local timestamp, followed by a blank
            // line before the table.
            var sb = new StringBuilder();
            sb.AppendLine($"Format: {_currentFormat?.FormatId}");
            sb.AppendLine($"Generated: {DateTime.Now:yyyy-MM-dd HH:mm}");
            sb.AppendLine();

            // Read sample data from _csvContent for each mapped column
            var sampleValues = new List<List<string>>();
            // Sample collection is best effort. Any exception is swallowed, and the summary is
            // still written, with empty sample cells.
            try
            {
                if (!string.IsNullOrEmpty(_csvContent) && _currentFormat != null)
                {
                    var p = new CsvParser();
                    var rows = p.ParseAll(_csvContent);
                    // The rows are re-read from the cleaned content, so positions match those used
                    // when the format was built.
                    var dataStart = _currentFormat.GetDataStartRowIndex();
                    var colCount = FormatColumns.Count;

                    for (var i = 0; i < colCount; i++)
                        sampleValues.Add(new List<string>());

                    // Takes at most three data rows. For example, with data starting at row 2 it
                    // reads rows 2, 3 and 4 when they exist, and cells past a short row are
                    // skipped.
                    for (var r = dataStart; r < rows.Count && r - dataStart < 3; r++)
                    {
                        for (var c = 0; c < colCount && c < rows[r].Count; c++)
                        {
                            var val = rows[r][c]?.Trim() ?? "";
                            sampleValues[c].Add(val);
                        }
                    }
                }
            }
            catch { }

            // Calculate column widths for alignment
            var headerWidth = Math.Max(FormatColumns.Where(c => !string.IsNullOrEmpty(c.Header)).Select(c => c.Header.Length).DefaultIfEmpty(6).Max(), 6);
            // The header column is at least six characters wide ("Header"). With headers "pH" and
            // "Sample ID" the width is 9, and with no headers DefaultIfEmpty gives 6.
            headerWidth = Math.Max(headerWidth, "Header".Length);
            // Starts at the width of the word "Mapping". Each row's measured width follows the
            // same three cases used to build the text below, so the padding lines up.
            var mappingWidth = 7; // "Mapping".Length
            foreach (var c in FormatColumns)
            {
                var mCol = c.MappedColumn ?? "";
                var mLen = string.IsNullOrEmpty(mCol) || mCol == "?" ? "(unmapped)".Length : (c.SelectedRoleOrNutrient?.IsRole == true ? mCol.Length + 2 : (mCol + "  (" + c.RawNutrient + " / " + c.RawMethod + " / " + c.RawUnit + ")").Length);
                if (mLen > mappingWidth) mappingWidth = mLen;
            }
            // Three extra spaces are added after the widest mapping text.
            mappingWidth += 3;

            // The header line and the dashed rule use the same widths as the data rows. The sample
            // column's rule is fixed at 30 dashes.
            sb.AppendLine($"{"Header".PadRight(headerWidth)}   {"Mapping".PadRight(mappingWidth)}   Sample Data");
            sb.AppendLine($"{new string('-', headerWidth)}   {new string('-', mappingWidth)}   {new string('-', 30)}");

            for (var i = 0; i < FormatColumns.Count; i++)
            {
                var c = FormatColumns[i];
                var h = (c.Header ?? "").PadRight(headerWidth);
                var mCol = c.MappedColumn ?? "";
                string mFull;
                // An empty mapped column or "?" counts as unmapped. Roles are shown in brackets,
                // and nutrients are followed by "(nutrient / method / unit)".
                if (string.IsNullOrEmpty(mCol) || mCol == "?")
                {
                    mFull = "(unmapped)";
                }
                else if (c.SelectedRoleOrNutrient?.IsRole == true)
                {
                    mFull = "[" + mCol + "]";
                }
                else
                {
                    var methodSuffix = $"{c.RawNutrient} / {c.RawMethod} / {c.RawUnit}";
                    mFull = mCol + "  (" + methodSuffix + ")";
                }
                // Sample values are joined with commas and blanks are shown as "(empty)". A column
                // with no collected values gets an empty cell.
                var samples = i < sampleValues.Count && sampleValues[i].Count > 0 ? string.Join(", ", sampleValues[i].Select(v => string.IsNullOrEmpty(v) ? "(empty)" : v)) : "";
                sb.AppendLine($"{h}   {mFull.PadRight(mappingWidth)}   {samples}");
            }

            return sb.ToString();
        }

        /// <summary>
        /// Tests the import with the current format.
        /// </summary>
        private async Task TestImportAsync()
        {
            try
            {
                // IsLoading disables the commands while the test runs, and the finally block
                // clears it again. Grid edits are synced first so the test uses the user's current
                // choices.
                IsLoading = true;
                StatusMessage = "Testing import...";
                ImportedSamples.Clear();

                // Sync any user changes from datagrid before testing
                SyncFormatFromUI();

                // The test re-reads the original file from disk rather than using _csvContent. A
                // file that was moved or deleted stops the test with a message.
                if (string.IsNullOrEmpty(_selectedFilePath) || !File.Exists(_selectedFilePath))
                {
                    StatusMessage = "Original file not found - please select a file again";
                    return;
                }

                string csvContent;
                var ext = Path.GetExtension(_selectedFilePath).ToLower();
                if (ext == ".xls" || ext == ".xlsx")
                {
                    // The same temporary-file conversion as file selection. The temporary file is
                    // deleted in all cases, and errors during that delete are ignored.
                    var tempCsv = Path.GetTempFileName();
                    try { ExcelToCSV.SaveAsCsv(_selectedFilePath, tempCsv); csvContent = File.ReadAllText(tempCsv); }
                    finally { if (File.Exists(tempCsv)) try { File.Delete(tempCsv); } catch { } }
                }
                else
                {
                    csvContent = File.ReadAllText(_selectedFilePath);
                }

                // The importer receives the raw file text together with the format, and a failed
                // result reports its joined errors in the status line.
                var result = new CropRecordsPCL.Models.SoilTest.ImportSoftCoded.SoilTestImporter().ImportWithFormat(csvContent, _currentFormat!);
                if (!result.Success)
                {
                    StatusMessage = "Import failed: " + string.Join(", ", result.Errors);
                    return;
                }

                var samples = result.Samples;
                var csvParser = new CsvParser();
                var preprocessor = new CsvPreprocessor();
                // The same parse and clean steps as file selection. Each sample's SourceRowNumber
                // is used as an index into these rows.
                var rows = preprocessor.Clean(csvParser.ParseAll(csvContent)).Rows;

                // Columns marked "not imported" — track by header + index
                var notImportedColumns = FormatColumns
                    .Where(c => c.SelectedRoleOrNutrient?.Value == "NotImported")
                    .Select(c => new { Header = c.Header, Index = c.Index })
                    .ToList();

                // These counters are updated inside the UI-thread lambda and read after it for the
                // warnings and the status line. They hold final values only once that lambda has
                // run.
                var totalMatched = 0;
                var totalUnmatched = 0;
                var totalResults = 0;
                var totalTypeWarnings = 0;
                var typeWarningDetails = new List<string>();

                RunOnUIThread(() =>
                {
                    ImportedSamples.Clear();

                    foreach (var sample in samples)
                    {
                        // Each sample gets one display row holding its name, lab number, depth, a
                        // results dictionary and text summaries.
                        var usi = new SoilTestCustomFormatCreatorImportedSampleDisplay
                        {
                            SampleName = sample.SampleName,
                            LabNumber = sample.LabNumber ?? "",
                            SampleDepth = sample.SampleDepth ?? ""
                        };

                        var metadata = new List<string>();
                        var matchedItems = new List<string>();
                        var unmatchedItems = new List<string>();

                        // SampleMetadata subset
                        if (!string.IsNullOrEmpty(sample.SampleName))
                            metadata.Add("SampleName: " + sample.SampleName);
                        if (!string.IsNullOrEmpty(sample.LabNumber))
                            metadata.Add("LabNumber: " + sample.LabNumber);
                        if (!string.IsNullOrEmpty(sample.SampleDepth))
                            metadata.Add("Depth: " + sample.SampleDepth);

                        // Each result counts toward the total. It is then matched on nutrient plus
                        // normalised method and unit, and a missing method or unit is normalised
                        // from "UNK".
                        foreach (var r in sample.Results)
                        {
                            totalResults++;
                            var norm = SoilTestDBColumnParser.NormalizeUnit(r.Unit ?? "UNK");
                            var normMethod = SoilTestDBColumnParser.NormalizeMethod(r.Method ?? "UNK");
                            var match = SoilTestDBColumnParser.FindMatch(r.Nutrient, normMethod, norm);

                            // A matched result is stored under its database column name. Two
                            // results matching the same column in one sample leave the later value
                            // in the dictionary, but both count as matched.
                            if (match != null)
                            {
                                matchedItems.Add($"{match.Value} = {r.Value}");
                                usi.Results[match.Value.ToString()] = r.Value;
                                totalMatched++;

                                // Check data type: if column unit is numeric but result isn't
                                if (!string.IsNullOrWhiteSpace(r.Value))
                                {
                                    // Only matched, non-blank values are type-checked, using the
                                    // database column's own unit to decide whether the column is
                                    // numeric.
                                    var columnInfo = SoilTestDBColumnParser.AllColumns
                                        .FirstOrDefault(c => c.Column == match.Value);
                                    if (columnInfo != null &&
                                        SoilTestDBColumnParser.IsUnitNumeric(columnInfo.Unit))
                                    {
                                        // double.TryParse follows the current culture. For
                                        // example, "12.5" passes, "<0.5" passes because of its
                                        // leading "<", and "trace" is counted as a type warning.
                                        var isNonNumeric = !double.TryParse(r.Value, out _)
                                            && !r.Value.StartsWith("<");  // < marks a value below the method detection limit
                                        if (isNonNumeric)
                                        {
                                            totalTypeWarnings++;
                                            typeWarningDetails.Add($"{match.Value}: \"{r.Value}\" is not numeric");
                                        }
                                    }
                                }
                            }
                            else
                            {
                                // Unmatched results are keyed as nutrient/method/unit using the
                                // normalised method and unit. For example, nutrient N with method
                                // M and unit U gives "N/M/U".
                                var unmatchedKey = $"{r.Nutrient}/{normMethod}/{norm}";
                                unmatchedItems.Add($"{unmatchedKey} = {r.Value}");
                                usi.Results[unmatchedKey] = r.Value;
                                totalUnmatched++;
                            }
                        }

                        // Extract "Not Imported" columns from the source row
                        var notImportedItems = new List<string>();
                        // NotImported values are read only when such columns exist and the
                        // sample's source row is inside the cleaned rows; a row number of 0 is
                        // excluded. Cells that are past the row end or blank are skipped.
                        if (notImportedColumns.Count > 0 && sample.SourceRowNumber > 0 && sample.SourceRowNumber < rows.Count)
                        {
                            var sourceRow = rows[sample.SourceRowNumber];
                            foreach (var nic in notImportedColumns)
                            {
                                if (nic.Index < sourceRow.Count)
                                {
                                    var val = sourceRow[nic.Index]?.Trim();
                                    if (!string.IsNullOrEmpty(val))
                                        notImportedItems.Add(nic.Header + ": " + val);
                                }
                            }
                        }

                        // Empty lists show as "(none)" so every sample row has visible text in
                        // each summary cell.
                        usi.MetadataSummary = string.Join("\n", metadata);
                        usi.MatchedCount = matchedItems.Count;
                        usi.UnmatchedCount = unmatchedItems.Count;
                        usi.MatchedSummary = matchedItems.Count > 0 ? string.Join("\n", matchedItems) : "(none)";
                        usi.UnmatchedSummary = unmatchedItems.Count > 0 ? string.Join("\n", unmatchedItems) : "(none)";
                        usi.NotImportedSummary = notImportedItems.Count > 0 ? string.Join("\n", notImportedItems) : "(none)";

                        ImportedSamples.Add(usi);

                    }

                    // For example, 45 matched out of 60 results gives 75.0. With no results the
                    // percentage is 0, which avoids a division by zero.
                    TotalSamples = samples.Count;
                    TotalResults = totalResults;
                    TotalMatched = totalMatched;
                    TotalUnmatched = totalUnmatched;
                    MatchPercentage = totalResults > 0 ? (totalMatched * 100.0 / totalResults) : 0;
                    // MatchPercentageDisplay is derived, so it is raised separately after
                    // MatchPercentage is set.
                    OnPropertyChanged(nameof(MatchPercentageDisplay));
                });

                // The importer's warnings come first, then a heading line and one line per type
                // warning. An empty list clears ImportWarnings.
                var allWarnings = new List<string>(result.Warnings);
                if (typeWarningDetails.Count > 0)
                {
                    allWarnings.Add($"--- Type warnings ({typeWarningDetails.Count}): text value in numeric column ---");
                    allWarnings.AddRange(typeWarningDetails);
                }
                ImportWarnings = allWarnings.Count > 0 ? string.Join("\n", allWarnings) : "";
                // HasImportedSamples is true only when samples exist. Warnings alone can still
                // show the results panel through ShowImportResults.
                HasImportedSamples = samples.Count > 0;
                var typeWarningsText = "";
                if (result.Warnings.Count > 0) typeWarningsText += $", {result.Warnings.Count} warning(s)";
                if (totalTypeWarnings > 0) typeWarningsText += $", {totalTypeWarnings} type error(s) (text value in numeric column)";
                // For example, 10 samples, 45 of 60 matched, 2 importer warnings and 1 type
                // warning produce "Import test: 10 samples, 45/60 results matched (75.0%), 2
                // warning(s), 1 type error(s) (text value in numeric column)".
                StatusMessage = $"Import test: {samples.Count} samples, {totalMatched}/{totalResults} results matched " +
                               $"({(totalResults > 0 ? totalMatched * 100.0 / totalResults : 0):F1}%){typeWarningsText}";
            }
            catch (Exception ex)
            {
                // Any exception ends the test with its message. Results filled in before the
                // exception stay on screen.
                StatusMessage = "Import test failed: " + ex.Message;
            }
            finally
            {
                IsLoading = false;
            }
        }

        /// <summary>
        /// Sets the application level context.
        /// </summary>
        public void SetApp(CropRecordsApp app) => App = app;

        /// <summary>
        /// Checks for duplicate mappings and sets DuplicateError on affected columns.
        /// Checks both nutrient+method+unit combos and role values (SampleName, LabNumber, etc.).
        /// </summary>
        private void CheckForDuplicateMappings()
        {
            // Build list of nutrient+method+unit combos used more than once
            var nutrientCombos = new HashSet<string>(FormatColumns
                .Where(c => !string.IsNullOrEmpty(c.RawNutrient) &&
                            c.RawNutrient != "n/a" &&
                            !string.IsNullOrEmpty(c.RawMethod) &&
                            !string.IsNullOrEmpty(c.RawUnit))
                .GroupBy(c => $"{c.RawNutrient}_{c.RawMethod}_{c.RawUnit}")
                .Where(g => g.Count() > 1)
                .ToList()
                .Select(g => g.Key));

            // Build list of role values used more than once — skip NotImported so multiple
            // NotImported columns don't self-flag as duplicates
            var roleValues = FormatColumns
                .Where(c => c.SelectedRoleOrNutrient is { IsRole: true } &&
                            c.SelectedRoleOrNutrient.Value != "NotImported")
                .GroupBy(c => c.SelectedRoleOrNutrient!.Value)
                .Where(g => g.Count() > 1)
                .Select(g => g.Key)
                .ToHashSet(StringComparer.OrdinalIgnoreCase);

            // Set duplicate errors on each column
            foreach (var col in FormatColumns)
            {
                // A duplicate role takes precedence over a nutrient duplicate. NotImported is
                // exempt, so any number of columns can be left out without being flagged.
                if (col.SelectedRoleOrNutrient is { IsRole: true } &&
                    col.SelectedRoleOrNutrient.Value != "NotImported" &&
                    roleValues.Contains(col.SelectedRoleOrNutrient.Value))
                {
                    col.DuplicateError = $"Duplicate role: {col.SelectedRoleOrNutrient.Value}";
                }
                else
                {
                    // Nutrient duplicates use the same nutrient_method_unit key as the grouping
                    // above. A key with an empty method or unit was never added there, so such a
                    // column is never flagged.
                    var nutrientKey = $"{col.RawNutrient}_{col.RawMethod}_{col.RawUnit}";
                    if (!string.IsNullOrEmpty(col.RawNutrient) &&
                        col.RawNutrient != "n/a" &&
                        nutrientCombos.Contains(nutrientKey))
                    {
                        col.DuplicateError = $"Duplicate: {col.RawNutrient} / {col.RawMethod} / {col.RawUnit}";
                    }
                    else
                    {
                        // Columns that match neither case have their previous duplicate error
                        // cleared, so resolving a clash removes its message.
                        col.DuplicateError = "";
                    }
                }
            }

            // Refresh validation status on all columns so HasValidationError reflects current duplicate state
            foreach (var col in FormatColumns)
            {
                // Every row is revalidated after all DuplicateError values are set, so each row's
                // validation state reflects the finished duplicate check.
                col.RevalidateStatus();
            }
        }

        /// <summary>
        /// Fills in missing headers in the format's columns array with the raw values
        /// from the CSV header row, and marks entries that have no header, role or nutrient
        /// with role "NotImported".
        /// Runs before FormatJson is built and before columns are populated from it.
        /// </summary>
        private static void AssignHeadersAndMarkUnmapped(JsonNode formatNode, List<string> headerRow)
        {
            // Without a columns array there is nothing to fill, and the caller's padding step also
            // finds nothing to pad.
            var columns = formatNode["columns"]?.AsArray();
            if (columns == null) return;

            // Pairs AI entries with header cells by position and stops at the shorter list.
            // Entries beyond the header row are left as they are.
            for (var i = 0; i < columns.Count && i < headerRow.Count; i++)
            {
                // Null entries and entries that are not objects are skipped.
                var colObj = columns[i]?.AsObject();
                if (colObj == null) continue;

                var actual = headerRow[i];
                var header = colObj["header"]?.GetValue<string>();
                var hasRole = !string.IsNullOrEmpty(colObj["role"]?.GetValue<string>());
                var hasNutrient = !string.IsNullOrEmpty(colObj["nutrient"]?.GetValue<string>());

                // An entry with no header, role or nutrient gets the raw header text and role
                // "NotImported". One missing only its header just gets the raw header text.
                if (string.IsNullOrEmpty(header) && !hasRole && !hasNutrient)
                {
                    // Completely empty AI entry — treat as NotImported
                    colObj["header"] = actual;
                    colObj["role"] = "NotImported";
                }
                else if (string.IsNullOrEmpty(header))
                {
                    colObj["header"] = actual;
                }
            }
        }

        #endregion
    }
}

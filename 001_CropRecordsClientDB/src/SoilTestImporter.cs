/*
 * Imports soil test results from one lab file, choosing XML or tabular handling by the file
 * extension and reporting progress as text on a status queue that the caller supplies. Tabular
 * files first go through the soft-coded path: format definitions are loaded from a directory
 * beside the assembly, the CSV is parsed, a format and header row are detected, rows become
 * samples, the source file is uploaded for its SHA1, and each sample is converted and saved. If
 * that path returns false before any save has begun, the legacy path loads CSV or Excel lines,
 * finds a matching format processor and header row, checks units and saves each valid line.
 * SetImportDetails must run before ImportSoilTestsAsync, because the company and the status queue
 * are only set there. Both tabular paths save tests one at a time, handing the manager the
 * field-area ID and sample depth of the previously saved test as batch context.
 */
using System.Collections.Concurrent;
using System.Text.RegularExpressions;
using CropRecordsPCL;
using CropRecordsPCL.Helper;
using CropRecordsPCL.Models;
using CropRecordsPCL.Models.SoilTest.Formats;
using CropRecordsPCL.ServerConnection;
using CropRecordsClientDB.Helper.Excel;
using CropRecordsClientDB.Models.SoilTests;

namespace CropRecordsClientDB
{
    /// <summary>
    /// Keeps one import's settings and progress in instance fields, so an instance serves one
    /// import at a time.
    /// </summary>
    [SRDITransient] // clientDeviceUser needs to be set after creation
    [SRDITransientAsInterfaces]
    public class SoilTestImporter : ISoilTestImporter
    {
        //Services
        private readonly ISoilTest_Manager _soilTestManager;
        /// <summary>
        /// Used only to upload the source file; the upload helper returns an empty SHA1 when this
        /// is null.
        /// </summary>
        private readonly MELLAREXServerConnection _serverConnection;

        // non Service Properties
        private ConcurrentQueue<string>? _StatusMessages; 
        /// <summary>
        /// Taken from the data context's UserDBInfo; used to create soil tests and to match sample
        /// names.
        /// </summary>
        internal DBInfo? _dbinfo;

        /// <summary>
        /// File to import; set by SetImportDetails and read by every import path.
        /// </summary>
        private string _FileName = "";
        private string _ImportDescription = "";
        private string _UseForNYear = "";
        /// <summary>
        /// Holds the construction time until SetImportDetails replaces it.
        /// </summary>
        private DateTime _ReportDateUTC = DateTime.UtcNow;
        /// <summary>
        /// Stays default(DateTime) until SetImportDetails sets it.
        /// </summary>
        private DateTime _importDate;

        internal Company? _company;
        /// <summary>
        /// Only used to refresh sample names for grid and polygrid sampling in
        /// TryCreateSoilTestFromImportData.
        /// </summary>
        private IFieldSampleNameRefresher? _fieldSampleNameRefresher;

        // Private Properties
        private ISoilTestImporter_Format_Modus? _soilTestImporterFormatModus;
        private ICRDirectoryIO? _crDirectoryIo;
        /// <summary>
        /// Becomes true just before the soft-coded path saves its first test; from then on a false
        /// result no longer falls back to the legacy formats, so the legacy path does not save the
        /// same file's tests a second time.
        /// </summary>
        private bool _softCodedSaveStarted;

        //public Properties
        public IClientDeviceUser? ClientDeviceUser { get; set; }

        public SoilTestImporter(
            IClientDeviceUser? clientDeviceUser,
            CRDataContext dataContext,
            ICRIO crio,
            ISoilTestSampleNameRepository soilTestSampleNameRepository,
            ISoilTest_Manager soilTestManager,
            MELLAREXServerConnection serverConnection)
        {
            _soilTestManager = soilTestManager;
            _serverConnection = serverConnection;

            this.ClientDeviceUser = clientDeviceUser;
            _dbinfo = dataContext.UserDBInfo;

            _crDirectoryIo = crio.Directory;

            _fieldSampleNameRefresher = new FieldSampleNameRefresher_Desktop(soilTestSampleNameRepository);
            // The XML importer receives this instance and is used only by ImportXMLTests.
            _soilTestImporterFormatModus = new SoilTestImporter_Format_Modus(this);
        }

        /// <summary>
        /// Must be called before ImportSoilTestsAsync: WriteMessage dereferences the queue without
        /// a null check, and the company is passed on to every save.
        /// </summary>
        public void SetImportDetails(
            ConcurrentQueue<string> statusMessages,
            Company company,
            string fileName,
            string importDescription,
            string useForNYear,
            DateTime reportDateUtc,
            DateTime importDate)
        {
            _StatusMessages = statusMessages;
            _company = company;
            _FileName = fileName;
            _ImportDescription = importDescription;
            _UseForNYear = useForNYear;
            _ReportDateUTC = reportDateUtc;
            _importDate = importDate;
        }

        /// <summary>
        /// Enqueues on the caller's concurrent queue, so another thread can read progress while the
        /// import runs.
        /// </summary>
        internal void WriteMessage(string Message) => _StatusMessages!.Enqueue(Message);

        public async Task<bool> ImportSoilTestsAsync()
        {
            // Quick validation
            var fileInfo = new FileInfo(_FileName);
            // A missing file returns false without writing any status message.
            if (!fileInfo.Exists) 
                return false;

            // A locked file is rejected before any parsing, with a message.
            if (_crDirectoryIo!.IsFileLocked(_FileName))
            {
                WriteMessage("Import file is in use");
                return false;
            }

            // The comparison is lowercased, so ".XML" also takes this branch; every other
            // extension, including .csv, .xls and .xlsx, goes to the tabular path.
            if (fileInfo.Extension.ToLower() == ".xml")
            {
                var imported = ImportXMLTests();
                if (imported)
                {
                    // Only the XML path reports success here; the tabular paths write their own
                    // "Import Complete".
                    WriteMessage("Import succeeded");
                }
                return imported;
            }
            else
            {
                return await ImportTabularTestsAsync();
            }
        }

        private async Task<bool> ImportTabularTestsAsync()
        {
            // Try new soft-coded format system first
            if (await TryImportWithSoftCodedFormatsAsync())
            {
                return true;
            }
            // Saving had already begun when the soft-coded path failed, so falling back now would
            // re-import tests that are already stored.
            if (_softCodedSaveStarted)
            {
                return false;
            }

            // Fall back to legacy format system
            WriteMessage("Soft-coded format detection failed, trying legacy formats...");
            return ImportTabularTests_Legacy();
        }

        private async Task<bool> TryImportWithSoftCodedFormatsAsync()
        {
            // Any exception in this path is reported as false. The caller then retries the whole
            // file with the legacy formats, unless saving of soft-coded tests had already started.
            try
            {
                // Get the Formats directory path
                var formatsDirectory = GetSoftCodedFormatsDirectory();
                // No formats directory means the legacy formats handle the file.
                if (string.IsNullOrEmpty(formatsDirectory) || !Directory.Exists(formatsDirectory))
                {
                    return false;
                }

                // Load formats from directory
                var loader = new CropRecordsPCL.Models.SoilTest.ImportSoftCoded.FormatLoader();
                var formats = loader.LoadFromDirectory(formatsDirectory);
                
                // An empty format set means the legacy formats handle the file.
                if (formats.Count == 0)
                {
                    return false;
                }

                // Read file content
                var content = File.ReadAllText(_FileName);

                // Parse CSV
                var parser = new CropRecordsPCL.Models.SoilTest.ImportSoftCoded.CsvParser();
                var allRows = parser.ParseAll(content);

                // A file with no parsed rows goes on to the legacy formats, which then reject it.
                if (allRows.Count == 0)
                {
                    return false;
                }

                // Detect format
                var detector = new CropRecordsPCL.Models.SoilTest.ImportSoftCoded.FormatDetector(formats);
                // The header may sit in any of the first five rows, below title or address rows.
                var detection = detector.DetectWithHeaderSearch(allRows, maxHeaderSearchRows: 5);

                if (!detection.Success || detection.Format == null)
                {
                    return false;
                }

                // Prefers the definition's source file name for the message and falls back to its
                // display name.
                var formatName = detection.Format.SourceFileName ?? detection.Format.DisplayName;
                WriteMessage($"Detected format: {formatName}");
                WriteMessage("Importing Soil Tests");

                // Process rows
                var processor = new CropRecordsPCL.Models.SoilTest.ImportSoftCoded.RowProcessor(
                    detection.Format,
                    detection.ColumnIndexByHeader,
                    detection.Headers!,
                    detection.UnitRow);

                // All rows are turned into samples before anything is uploaded or saved.
                var samples = processor.ProcessAllRows(allRows);

                // Upload source file to AWS for archival (best effort)
                var sourceFileSHA1 = await UploadSourceFileToCloudAsync(_FileName);

                // Convert to CropRecords SoilTest objects and save
                ImportSoftCodedSamples(samples, detection.Format.SourceFileName ?? detection.Format.FormatId, sourceFileSHA1);

                // Reached only after every sample has been processed and all valid ones saved.
                return true;
            }
            catch (Exception ex)
            {
                // Log error and fall back to legacy
                System.Diagnostics.Debug.WriteLine($"Soft-coded import error: {ex.Message}");
                // Failures before saving fall back silently apart from the debug output; once
                // saving has begun, the user sees the error because the legacy formats will not
                // run.
                if (_softCodedSaveStarted)
                {
                    WriteMessage($"Import failed while saving soil tests: {ex.Message}");
                }
                return false;
            }
        }

        /// <summary>
        /// Returns the formats folder beside the executing assembly, or null when the assembly has
        /// no directory.
        /// </summary>
        private string? GetSoftCodedFormatsDirectory()
        {
            // Get assembly directory
            var assemblyLocation = System.Reflection.Assembly.GetExecutingAssembly().Location;
            var assemblyDir = Path.GetDirectoryName(assemblyLocation);
            // Assembly.Location can be empty, for example for an assembly loaded from bytes, and
            // then no formats directory can be built.
            if (string.IsNullOrEmpty(assemblyDir))
            {
                return null;
            }

            return Path.Combine(assemblyDir, CropRecordsPCL.Models.SoilTest.ImportSoftCoded.ImportSoftCodedPaths.FormatsDir);
        }

        /// <summary>
        /// Builds every soil test first, then saves only the valid ones and reports counts of saved
        /// and failed samples.
        /// </summary>
        private void ImportSoftCodedSamples(
            List<CropRecordsPCL.Models.SoilTest.ImportSoftCoded.Models.SampleResult> samples,
            string formatId,
            string sourceFileSHA1)
        {
            // Convert SampleResults to CropRecords SoilTest objects directly
            var test_results = new List<SoilTest_ImportProgress>();

            // Process all samples
            foreach (var sample in samples)
            {
                // Every sample gives a progress entry; unmatched names and rejected nutrients come
                // back with ValidSoilTest false.
                var importProgress = ProcessSoftCodedSample(sample, formatId, sourceFileSHA1);
                test_results.Add(importProgress);
            }

            // Separate successful and failed imports
            var validTests = test_results.Where(t => t.ValidSoilTest).ToList();
            // Invalid entries are only counted for the failure message and are never saved.
            var invalidTests = test_results.Where(t => !t.ValidSoilTest).ToList();

            // Save valid tests
            var batchId = Guid.NewGuid();
            // Empty for the first test, which has no previous test in the batch.
            string sampleDepth = string.Empty;
            // Set after all samples are parsed and before the first save, so any later exception
            // keeps the legacy fallback from running.
            _softCodedSaveStarted = true;

            foreach (var import_progress in validTests)
            {
                var soilTest = import_progress.SoilTest;

                // Save the soil test
                _soilTestManager.ProcessImportedSoilTest(soilTest!, _company!, import_progress.FarmID, batchId, sampleDepth);
                // Each test is saved right after the manager has processed it, so a failure
                // partway leaves the earlier tests stored.
                soilTest!.Save();

                // Update batch tracking
                if (import_progress.ValidSoilTest)
                {
                    // The next test receives this test's field-area ID and depth as its batch
                    // context.
                    batchId = soilTest.SoilTestFieldAreaID;
                    sampleDepth = soilTest.SampleDepth;
                }
                else
                {
                    batchId = Guid.NewGuid();
                    sampleDepth = string.Empty;
                }
            }

            // Report results
            WriteMessage($"Imported {validTests.Count} soil tests");

            // The failure line is written only when at least one sample was rejected.
            if (invalidTests.Count > 0)
            {
                WriteMessage($"{invalidTests.Count} soil tests failed to import");
            }

            // Written after all saves, so a caller reading the queue can treat it as the end of a
            // successful tabular import.
            WriteMessage("Import Complete");
        }

        /// <summary>
        /// Converts one parsed sample into an unsaved SoilTest, records every raw result, and
        /// decides validity from the nutrients that could be mapped.
        /// </summary>
        private SoilTest_ImportProgress ProcessSoftCodedSample(
            CropRecordsPCL.Models.SoilTest.ImportSoftCoded.Models.SampleResult sample,
            string formatId,
            string sourceFileSHA1)
        {
            var importProgress = new SoilTest_ImportProgress();

            // Match sample name
            if (!MatchSampleName(_dbinfo!, sample.SampleName, out SampleNameMatch sampleNameMatch, out var resultMessage))
            {
                // An unmatched or duplicate sample name gives an invalid entry with no SoilTest or
                // FarmID, which is counted as failed.
                importProgress.ValidSoilTest = false;
                return importProgress;
            }

            // Carried through to ProcessImportedSoilTest when the test is saved.
            importProgress.FarmID = sampleNameMatch.FarmID;

            // Create soil test object
            var soilTest = new SoilTest(_dbinfo);

            // Initialize soil test with metadata
            InitializeSoilTest(soilTest, _FileName, _ImportDescription, formatId, _ReportDateUTC, _UseForNYear, sampleNameMatch, _importDate);

            // Set additional fields from import
            if (!string.IsNullOrEmpty(sample.SampleDepth))
            {
                // An empty depth leaves the property as the new SoilTest had it.
                soilTest.SampleDepth = sample.SampleDepth;
            }
            // An empty lab number leaves the property as the new SoilTest had it.
            if (!string.IsNullOrEmpty(sample.LabNumber))
            {
                soilTest.LabNumber = sample.LabNumber;
            }

            // Set SourceFileSHA1 from cloud upload
            soilTest.SourceFileSHA1 = sourceFileSHA1;

            // Build column headers for nutrient setting
            var columnHeaderList = new List<SoilTestFormatColumnHeader>();
            // Parallel to columnHeaderList: each header stores the index of its value in this
            // list.
            var valuesList = new List<string>();
            var unmatchedNutrients = new List<string>();

            foreach (var result in sample.Results)
            {
                // Results without a nutrient name are skipped entirely, including from RawResults.
                if (!string.IsNullOrEmpty(result.Nutrient))
                {
                    // Try to match against SoilTestNutrients
                    // The MapsTo might contain a qualifier (e.g., "CEC__CALC", "N__CREDIT")
                    string? qualifierFromMapsTo = null;
                    // Only a MapsTo with "__" carries a qualifier; for "CEC__CALC" the qualifier
                    // becomes "CALC".
                    if (!string.IsNullOrEmpty(result.MapsTo) && result.MapsTo.Contains("__"))
                    {
                        // The split count of 2 keeps any later "__" inside the qualifier, so
                        // "A__B__C" gives "B__C".
                        var parts = result.MapsTo.Split(new[] { "__" }, 2, StringSplitOptions.None);
                        if (parts.Length > 1)
                        {
                            qualifierFromMapsTo = parts[1];
                        }
                    }
                    
                    // The qualifier is passed to the matcher as well, so the same nutrient, method
                    // and unit can map to different columns.
                    var matchResult = CropRecordsPCL.Models.SoilTest.ImportSoftCoded.ColumnMatcher.Match(
                        result.Nutrient, 
                        result.Method, 
                        result.Unit,
                        qualifierFromMapsTo);

                    // Store raw result with MapsTo
                    var compositeKey = $"{result.Nutrient}_{result.Method ?? "UNK"}_{result.Unit}";
                    // For nutrient "P", no method, unit "ppm" and qualifier "BRAY", the key
                    // becomes "P_UNK_ppm__BRAY".
                    if (!string.IsNullOrEmpty(qualifierFromMapsTo))
                    {
                        compositeKey += $"__{qualifierFromMapsTo}";
                    }
                    
                    var rawResult = new CropRecordsPCL.SoilTestRawImportResult
                    {
                        Nutrient = result.Nutrient,
                        Method = result.Method ?? string.Empty,
                        Unit = result.Unit,
                        Qualifier = qualifierFromMapsTo ?? string.Empty,
                        Value = result.Value ?? string.Empty,
                        MappedTo = matchResult.MappedTo ?? string.Empty,
                        MatchType = matchResult.MatchType.ToString()
                    };
                    // A second result with the same key overwrites the first, so only the last raw
                    // value is kept.
                    soilTest.RawResults[compositeKey] = rawResult;

                    // Only matched results reach TrySetNutrients; unmatched ones survive only in
                    // RawResults.
                    if (matchResult.IsMatched)
                    {
                        // Known nutrient - add to columnHeaderList
                        valuesList.Add(result.Value ?? string.Empty);
                        // After the Add above, valuesList.Count - 1 is the index of this result's
                        // value.
                        columnHeaderList.Add(new SoilTestFormatColumnHeader(
                            result.Nutrient,
                            matchResult.MatchedColumn!.Value,
                            valuesList.Count - 1));
                    }
                    else
                    {
                        // Unknown nutrient (MappedTo is empty)
                        unmatchedNutrients.Add(compositeKey);
                    }
                }
            }

            // Set nutrients using the existing helper
            var valid = SoilTestHelper.TrySetNutrients(soilTest, columnHeaderList, valuesList);

            // Validity comes from TrySetNutrients alone, once the sample name has matched.
            importProgress.ValidSoilTest = valid;
            importProgress.SoilTest = soilTest;

            return importProgress;
        }

        /// <summary>
        /// Legacy import method - uses old SoilTestFormatProcessor system
        /// Kept as fallback when soft-coded format detection fails
        /// </summary>
        private bool ImportTabularTests_Legacy()
        {
            // Only .csv, .xls and .xlsx files load; any other extension is reported as an invalid
            // file.
            if (!TryLoadFile(_FileName, out List<string> fileLines))
            {
                WriteMessage("Invalid file");
                return false;
            }

            WriteMessage("Importing Soil Tests");

            // At most one non-empty line cannot hold a header and data, so the import stops
            // without a further message.
            if (fileLines.Count <= 1) return false;

            var processors = GetSoilTestFormats();

            // May replace fileLines with the matching format's preprocessed lines, and the line
            // numbers below refer to that list.
            if (!TryGetFileSoilTestFormat(ref fileLines, processors, out var processor, out var headerLineNumber))
            {
                WriteMessage("No matching format found");
                return false;
            }
            
            // The units row is expected directly below the header row.
            var unitsLineNumber = headerLineNumber + 1;
            if (!processor!.Format.IsUnitSetValid(fileLines, unitsLineNumber))
            {
                WriteMessage("File contain unsupported units");
                return false;
            }
            
            // For a header at index 2 with one units line, units are at index 3 and data starts at
            // index 4.
            var dataLineNumber = unitsLineNumber + processor.Format.UnitsLineCount;
            ImportSoilTestLines(fileLines, processor, dataLineNumber);
            return true;
        }

        /// <summary>
        /// Excel files are converted to a temporary CSV and read back; .csv files are read
        /// directly.
        /// </summary>
        private static bool TryLoadFile(string filePath, out List<string> fileLines)
        {
            bool successFlag = true;
            fileLines = null!;

            string extension = Path.GetExtension(filePath).ToLowerInvariant();

            if (extension == ".xls" || extension == ".xlsx")
            {
                try
                {
                    // The temporary CSV is deleted once its lines are read.
                    var tempCsvPath = Path.GetTempFileName();
                    ExcelToCSV.SaveAsCsv(filePath, tempCsvPath);
                    // Any conversion or read failure in the Excel branch is turned into false.
                    fileLines = ReadFileLines(tempCsvPath);
                    File.Delete(tempCsvPath);
                }
                catch (Exception)
                {
                    successFlag = false;
                }
            }
            else if (extension == ".csv")
            {
                fileLines = ReadFileLines(filePath);
            }
            else
            {
                successFlag = false;
            }

            return successFlag;
        }

        /// <summary>
        /// Reads every line but keeps only the non-empty ones, so all later indices count non-empty
        /// lines only.
        /// </summary>
        private static List<string> ReadFileLines(string csvFileName)
        {
            List<string> lines = new List<string>();

            using (var reader = new StreamReader(csvFileName))
            {
                while (true)
                {
                    var line = reader.ReadLine();
                    if (line == null)
                    {
                        break;
                    }

                    if (line.Length > 0)
                    {
                        lines.Add(line);
                    }

                }

            }
            return lines;
        }

        /// <summary>
        /// One processor per known format, each bound to this importer.
        /// </summary>
        private List<SoilTestFormatProcessor> GetSoilTestFormats()
        {
            // Use the existing external format provider approach
            var formats = SoilTestFormatDetector.GetAllFormats();

            // Convert to CropRecords format wrappers
            var processors = formats.Select(f => new SoilTestFormatProcessor(f, this)).ToList();

            return processors;
        }

        /// <summary>
        /// Parses every data line first, then saves the valid tests in file order and reports the
        /// counts.
        /// </summary>
        private void ImportSoilTestLines(List<string> fileLines, SoilTestFormatProcessor processor, int dataLineNumber)
        {
            // PHASE 1: Parse all lines and collect results
            var test_results = new List<SoilTest_ImportProgress>();

            for (var i = dataLineNumber; i < fileLines.Count; i++)
            {
                // Near-empty lines such as trailing comma rows are skipped without counting as
                // failures.
                if (!IsBlankLine(fileLines[i]))
                {
                    // Each line is parsed independently with the same import settings.
                    var importProgress = processor.ProcessSoilTestLine(fileLines[i], _FileName, _ReportDateUTC, _ImportDescription, _UseForNYear, _importDate);
                    test_results.Add(importProgress);
                }
            }

            // PHASE 2: Process saves based on format comments setting
            var validTests = new List<SoilTest_ImportProgress>();
            var invalidTests = new List<SoilTest_ImportProgress>();

            // determines whether to import soil tests based on ValidSoilTest value or with configured DefaultValues
            if (processor.Format.ContainsComments)
            {
                // When the format contains comments, invalid lines are not collected, so no
                // failure count is reported for them.
                validTests.AddRange(test_results.Where(t => t.ValidSoilTest).ToList());
            }
            else
            {
                validTests.AddRange(test_results.Where(t => t.ValidSoilTest).ToList());
                invalidTests.AddRange(test_results.Where(t => !t.ValidSoilTest).ToList());
            }

            // PHASE 3: Save all tests using batch logic
            var batchId = Guid.NewGuid();
            string sampleDepth = string.Empty;

            foreach (var import_progress in validTests)
            {
                var soilTest = import_progress.SoilTest;

                // batch processing logic
                _soilTestManager.ProcessImportedSoilTest(soilTest!, _company!, import_progress.FarmID, batchId, sampleDepth);
                // Each test is saved right after the manager has processed it, so a failure
                // partway leaves the earlier tests stored.
                soilTest!.Save();

                // batch tracking logic
                if (import_progress.ValidSoilTest)
                {
                    // The next test receives this test's field-area ID and depth as its batch
                    // context.
                    batchId = soilTest.SoilTestFieldAreaID;
                    sampleDepth = soilTest.SampleDepth;
                }
                else
                {
                    batchId = Guid.NewGuid();
                    sampleDepth = string.Empty;
                }
            }

            // PHASE 4: Status messages based on format comments setting
            if (processor.Format.ContainsComments)
            {
                WriteMessage($"Imported {validTests.Count} soil tests");
            }
            else
            {
                WriteMessage($"Imported {validTests.Count} soil tests");
                // The failure line is written only when at least one line was rejected.
                if (invalidTests.Count > 0)
                {
                    WriteMessage($"{invalidTests.Count} soil tests failed to import");
                }
            }

            WriteMessage("Import Complete");
        }

        /// <summary>
        /// Counts distinct characters; a line with at most two, such as ",,,," or ", , ,", counts
        /// as blank, and so does an empty line.
        /// </summary>
        private static bool IsBlankLine(string line)
        {
            bool result = false;
            List<char> characters = line.ToList();
            HashSet<char> characters2 = new HashSet<char>();

            foreach (char c in characters)
            {
                characters2.Add(c);
            }

            if (characters2.Count <= 2)
            {
                result = true;
            }

            return result;
        }

        /// <summary>
        /// Tries the formats in list order and stops at the first format whose VerifyFormat accepts
        /// any row; lines is replaced by that format's preprocessed lines so the header index
        /// points into the list used afterwards.
        /// </summary>
        private static bool TryGetFileSoilTestFormat(ref List<string> lines, List<SoilTestFormatProcessor> processors, out SoilTestFormatProcessor processor, out int headerLineNumber)
        {
            processor = null!;
            headerLineNumber = -1;

            bool successFlag = false;
            foreach (var item in processors)
            {
                var format = item.Format;
                List<string> fileHeaders = lines;
                if (format.PreProcessInput != null)
                {
                    // The format may reshape the lines before its header check, for example for
                    // two-line headers.
                    fileHeaders = format.PreProcessInput(lines);
                }
                else
                {
                    fileHeaders = lines;
                }

                // Try to find header in first few lines (2-line header support)
                for (int i = 0; i < fileHeaders.Count; i++)
                {
                    // Each row is split and de-duplicated exactly as a header row would be.
                    var columns = SplitColumnHeaders(fileHeaders[i]);
                    columns = MakeUniqueHeaders(columns);
                    
                    if (format.VerifyFormat(columns))
                    {
                        processor = item;
                        headerLineNumber = i;
                        // The caller's list becomes the preprocessed one, so header, units and
                        // data indices line up.
                        lines = fileHeaders;
                        successFlag = true;
                        break;
                    }
                }

                // The first format that matches wins, even if a later format would also match.
                if (successFlag == true)
                {
                    break;
                }
            }

            return successFlag;
        }

        /// <summary>
        /// The split only takes commas followed by an even number of quotes up to the line end, so
        /// commas inside quoted fields survive; `a,"b,c",d` yields `a`, `"b,c"` and `d` before each
        /// part is trimmed and passed to String_Helper.RemoveQuotes.
        /// </summary>
        public static List<string> SplitColumnHeaders(string line)
        {
            var columns = Regex.Split(line, @",(?=(?:[^""]*""[^""]*"")*[^""]*$)")
                .Select(p => String_Helper.RemoveQuotes(p.Trim())).ToList();
            return columns;
        }

        /// <summary>
        /// Repeated headers get a numeric suffix starting at 2: "pH","P","P","P" become
        /// "pH","P","P2","P3", because the fourth "P" tries P, then P2, then settles on P3.
        /// </summary>
        private static List<string> MakeUniqueHeaders(List<string> headers)
        {
            var uniqueHeaders = new List<string>();
            foreach (var header in headers)
            {
                var modifiedHeader = header;
                var counter = 2;

                while (uniqueHeaders.Contains(modifiedHeader))
                {
                    modifiedHeader = header + counter.ToString();
                    counter++;
                }

                uniqueHeaders.Add(modifiedHeader);
            }
            return uniqueHeaders;
        }

        /// <summary>
        /// Hands the whole file text to the XML format importer and saves every test it returns; on
        /// failure the importer's messages are passed on to the queue.
        /// </summary>
        bool ImportXMLTests()
        {
            bool result;
            try
            {
                string fileContent = File.ReadAllText(_FileName);
                List<string> errorMessages;
                List<SoilTest> soilTests;

                // Import tests successful
                if (result = _soilTestImporterFormatModus!.ImportSoilTests(fileContent, _dbinfo, this.ClientDeviceUser, _FileName, _ReportDateUTC, _ImportDescription, _UseForNYear, out errorMessages, out soilTests))
                {
                    // The count is written before saving, so it reports how many tests were
                    // parsed, not how many were saved.
                    WriteMessage("Importing " + soilTests.Count.ToString() + " Soil Tests");

                    // save our soil tests
                    foreach (SoilTest soilTest in soilTests)
                    {
                        // Saves happen one at a time; an exception partway leaves the earlier
                        // tests stored and is reported as a format error.
                        soilTest.Save();
                    }
                }
                else
                {
                    // errorMessages is only read when the importer returns false.
                    foreach (string message in errorMessages)
                    {
                        WriteMessage(message);
                    }
                }

            }
            catch (Exception)
            {
                // Any exception, whether from reading, parsing or saving, gets this same message.
                WriteMessage("Import failed due to a format error.");
                result = false;
            }
            return result;
        }

        /// <summary>
        /// Builds and initializes a new SoilTest from one matched row, refreshes the field's sample
        /// names for grid sampling, and returns whether the nutrient values could be set.
        /// </summary>
        public bool TryCreateSoilTestFromImportData(DBInfo dbinfo, IClientDeviceUser? clientDeviceUser, string importFileName, String importType, DateTime reportDateUTC,
            string importDescription, string useForNYear, List<SoilTestFormatColumnHeader> columnHeaderList, List<string> soilTestItems, SampleNameMatch sampleNameMatch, 
            DateTime importDate, out SoilTest soilTest)
        {
            soilTest = new SoilTest(dbinfo);

            InitializeSoilTest(soilTest, importFileName, importDescription, importType, reportDateUTC, useForNYear, sampleNameMatch, importDate);

            // Only grid and polygrid samples trigger the sample name refresh.
            if (sampleNameMatch.SamplingMethod == "Grid" || sampleNameMatch.SamplingMethod == "Polygrid")
            {
                var field = new Field(dbinfo, sampleNameMatch.FieldID);
                var farm = new Farm_Desktop(dbinfo, sampleNameMatch.FarmID);
                
                try
                {
                    // GetAwaiter().GetResult blocks the caller until the refresh ends; any
                    // exception is swallowed, so nutrient setting still runs.
                    _fieldSampleNameRefresher!.RefreshSampleNames(field, farm, clientDeviceUser).GetAwaiter().GetResult();
                }
                catch { }
            }
            
            // The test is built even when this returns false, so the caller decides what to do
            // with it.
            return SoilTestHelper.TrySetNutrients(soilTest, columnHeaderList, soilTestItems);
        }

        /// <summary>
        /// Gives the test a new ID and copies the match's identifiers and the import settings onto
        /// it, without saving.
        /// </summary>
        public static void InitializeSoilTest(SoilTest soilTest, string importFileName, string importDescription, String importType, DateTime reportDateUTC,
            string useForNYear, SampleNameMatch sampleNameMatch, DateTime importDate)
        {
            soilTest.SoilTestID = System.Guid.NewGuid();
            soilTest.SoilTestFieldAreaID = sampleNameMatch.SoilTestFieldAreaID;
            soilTest.SoilTestSampleNameID = sampleNameMatch.SoilTestSampleNameID;
            soilTest.SoilTestSampleNameRaw = sampleNameMatch.SoilTestSampleNameRaw;
            soilTest.FieldID = sampleNameMatch.FieldID;
            soilTest.ReportNumber = "";
            soilTest.ReportDate = reportDateUTC;
            // Imported tests start at 0 percent of the field and with an empty report number.
            soilTest.PercentOfField = 0;
            soilTest.ImportPath = importFileName;
            soilTest.ImportType = importType;
            // The stored import path ends up as the bare file name, without its directory.
            soilTest.ImportPath = Path.GetFileName(importFileName);
            soilTest.ImportDate = importDate;
            soilTest.ImportDescription = importDescription;
            soilTest.UseForNYear = useForNYear;
        }

        /// <summary>
        /// Returns true only when the lookup finds exactly one sample name; any other status gives
        /// false with a message naming the raw sample name.
        /// </summary>
        public static bool MatchSampleName(DBInfo dbinfo, string soilTestSampleNameRaw, out SampleNameMatch sampleNameMatch, out string resultMessage)
        {
            bool located = false;
            // The match is returned through the out parameter whatever its status, so callers can
            // still read the raw name.
            sampleNameMatch = SoilTest_Manager.FindMatchingSampleName(dbinfo, soilTestSampleNameRaw);

            switch (sampleNameMatch.result)
            {
                case SampleNameSearchStatus.Found:
                {
                    resultMessage = "Success";
                    located = true;
                    break;
                }
                // Several sample names matched, so the test cannot be tied to one field area.
                case SampleNameSearchStatus.DuplicateSampleName:
                {
                    resultMessage = "Duplicate SampleName: " + sampleNameMatch.SoilTestSampleNameRaw;
                    break;
                }
                case SampleNameSearchStatus.NotFound:
                {
                    resultMessage = "Unknown SampleName: " + sampleNameMatch.SoilTestSampleNameRaw;
                    break;
                }
                default:
                {
                    resultMessage = "Unknown Error";
                    break;
                }
            }

            return located;
        }

        /// <summary>
        /// Uploads the source file and returns its SHA1 from the server, or an empty string
        /// whenever no SHA1 is available, so the import never stops on an upload problem.
        /// </summary>
        private async Task<string> UploadSourceFileToCloudAsync(string filePath)
        {
            // Skip cloud upload if no server connection available
            if (_serverConnection == null)
            {
                // Without a connection the tests are stored with an empty SourceFileSHA1 and no
                // warning is written.
                return string.Empty;
            }

            try
            {
                // Read file bytes
                var fileBytes = File.ReadAllBytes(filePath);
                var fileName = Path.GetFileName(filePath);

                var uploadResult = await UploadFileToCloudRequest.UploadFileToCloudAsync(
                    _serverConnection,
                    fileBytes,
                    fileName);

                // A null or unsuccessful result gives a warning and an empty SHA1, and the import
                // continues.
                if (uploadResult != null && uploadResult.Success)
                {
                    return uploadResult.FileSHA1;
                }

                WriteMessage("Warning: Failed to upload source file to cloud storage");
                return string.Empty;
            }
            catch (Exception ex)
            {
                // Exceptions give the same warning as an unsuccessful result; the detail only goes
                // to debug output.
                WriteMessage("Warning: Failed to upload source file to cloud storage");
                System.Diagnostics.Debug.WriteLine($"Cloud upload error: {ex.Message}");
                return string.Empty;
            }
        }
    }
}

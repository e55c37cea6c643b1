using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using CropRecordsPCL.Models.SoilTest.ImportSoftCoded.Models;

namespace CropRecordsPCL.Models.SoilTest.ImportSoftCoded
{
    /// <summary>
    /// Main import service that ties together format loading, detection, and processing.
    /// This is the primary entry point (abstraction layer) for soil test import within the software.
    /// </summary>
    public class SoilTestImporter
    {
        /// <summary>
        /// Formats accumulate in load order; later loads add to the list and never replace earlier
        /// ones.
        /// </summary>
        private readonly FormatLoader _formatLoader;
        private readonly CsvParser _csvParser;
        private readonly List<SoilTestFormat> _formats;

        public SoilTestImporter()
        {
            _formatLoader = new FormatLoader();
            _csvParser = new CsvParser();
            _formats = new List<SoilTestFormat>();
        }

        /// <summary>
        /// Add a format from JSON string
        /// </summary>
        public void AddFormat(string json)
        {
            var format = _formatLoader.LoadFromJson(json);
            // Whatever LoadFromJson returns is added as-is, with no null or duplicate check.
            _formats.Add(format);
        }

        /// <summary>
        /// Add a format object directly
        /// </summary>
        public void AddFormat(SoilTestFormat format)
        {
            _formats.Add(format);
        }

        /// <summary>
        /// Load all formats from a directory
        /// </summary>
        public void LoadFormatsFromDirectory(string directoryPath)
        {
            var loaded = _formatLoader.LoadFromDirectory(directoryPath);
            foreach (var format in loaded)
            {
                _formats.Add(format);
            }
        }

        /// <summary>
        /// Import from file path
        /// </summary>
        public ImportResult ImportFile(string filePath)
        {
            if (!File.Exists(filePath))
                return ImportResult.Failed("File not found: " + filePath);

            // The whole file is read into memory, using File's default encoding detection.
            var content = File.ReadAllText(filePath);
            return ImportContent(content);
        }

        /// <summary>
        /// Import from CSV content string with auto-detection and header search.
        /// </summary>
        public ImportResult ImportContent(string csvContent)
        {
            if (string.IsNullOrWhiteSpace(csvContent))
                return ImportResult.Failed("Content is empty");

            // Detection has nothing to compare against, so the method fails early.
            if (_formats.Count == 0)
                return ImportResult.Failed("No formats loaded");

            // Parse CSV
            var rawRows = _csvParser.ParseAll(csvContent);
            if (rawRows.Count == 0)
                return ImportResult.Failed("No rows found in file");

            // Clean rows first (for reliable detection)
            var preprocessor = new CsvPreprocessor();
            // Rows are cleaned before detection because stray blank or malformed rows could hide
            // the header row.
            rawRows = preprocessor.Clean(rawRows).Rows;
            if (rawRows.Count == 0)
                return ImportResult.Failed("No rows after cleaning");

            // Detect format with header search
            var detector = new FormatDetector(_formats);
            // The 5 sets how far DetectWithHeaderSearch looks for a header row.
            var detection = detector.DetectWithHeaderSearch(rawRows, 5);

            // Detection counts as failed either when the detector reports failure or when it
            // returns no format.
            if (!detection.Success || detection.Format == null)
                return ImportResult.Failed(detection.ErrorMessage ?? "Format detection failed");

            // Delegate to preprocessing and processing
            return ProcessCleanedRows(rawRows, detection.Format);
        }

        /// <summary>
        /// Import from CSV content string using specific format (no auto-detection).
        /// </summary>
        public ImportResult ImportWithFormat(string csvContent, SoilTestFormat format)
        {
            if (string.IsNullOrWhiteSpace(csvContent))
                return ImportResult.Failed("Content is empty");

            // Unlike ImportContent, this path never checks whether any formats are loaded, since
            // the caller supplies one.
            var rawRows = _csvParser.ParseAll(csvContent);
            if (rawRows.Count == 0)
                return ImportResult.Failed("No rows found in file");

            var preprocessor = new CsvPreprocessor();
            rawRows = preprocessor.Clean(rawRows).Rows;
            if (rawRows.Count == 0)
                return ImportResult.Failed("No rows after cleaning");

            // From this point on, both import paths run the same code.
            return ProcessCleanedRows(rawRows, format);
        }

        /// <summary>
        /// Process already-cleaned rows through preprocessing and processing.
        /// </summary>
        private ImportResult ProcessCleanedRows(
            List<List<string>> cleanedRows, SoilTestFormat format)
        {
            // Preprocess using MatchMode-aware pipeline
            var preResult = CsvPreprocessor.PreProcessForImport(cleanedRows, format);

            // Preprocessing may return a different Format and Detection, and from here on only
            // those are used.
            if (!preResult.Success)
                return ImportResult.Failed(preResult.ErrorMessage ?? "Preprocessing failed");

            // Process rows
            var processor = new RowProcessor(
                preResult.Format,
                preResult.Detection.ColumnIndexByHeader,
                preResult.Detection.Headers,
                preResult.Detection.UnitRow);

            var warnings = new List<string>();
            // Each row's problems go into warnings without ending the import, so a result can have
            // Success true and still carry warnings.
            var samples = processor.ProcessAllRows(preResult.Rows, warnings);

            return new ImportResult
            {
                Success = true,
                FormatId = preResult.Format.FormatId,
                FormatDisplayName = preResult.Format.DisplayName,
                Samples = samples,
                Warnings = warnings
            };
        }

        /// <summary>
        /// Get list of loaded formats
        /// </summary>
        public IReadOnlyList<SoilTestFormat> GetFormats() => _formats.AsReadOnly();
    }
    }

/*
 * Turns the data rows of a detected file into SampleResult objects for one format. The constructor
 * resolves each format column to a header position once, and both row methods read cells only
 * through those positions. ProcessAllRows first checks the first data row against the
 * ExpectedValue of NotImported columns, then passes each row from the data start to ProcessRow and
 * collects warnings for rows it skips.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using CropRecordsPCL.Models.SoilTest.ImportSoftCoded.Models;

namespace CropRecordsPCL.Models.SoilTest.ImportSoftCoded
{
    public class RowProcessor
    {
        private readonly SoilTestFormat _format;
        private readonly Dictionary<string, int> _columnIndexByHeader;
        private readonly List<string>? _unitRow;
        /// <summary>
        /// Keyed by the format's own column objects; a column with no matching header gets no
        /// entry, so every read goes through TryGetValue or ContainsKey.
        /// </summary>
        private readonly Dictionary<FormatColumn, int> _columnIndices;

        public RowProcessor(SoilTestFormat format, Dictionary<string, int> columnIndexByHeader, List<string> headers, List<string>? unitRow = null)
        {
            _format = format;
            _columnIndexByHeader = columnIndexByHeader;
            _unitRow = unitRow;

            // Pre-compute column indices by matching format columns
            _columnIndices = new Dictionary<FormatColumn, int>();
            foreach (var col in format.Columns)
            {
                // The scan takes the leftmost matching header, so two format columns whose
                // patterns match the same header both resolve to that one index.
                int idx = FindColumnIndex(col, headers);
                if (idx >= 0)
                    _columnIndices[col] = idx;
            }
        }

        public SampleResult? ProcessRow(List<string> row, int rowNumber)
        {
            var sampleNameCol = _format.GetSampleNameColumn();
            // A null return means the sample-name column is not defined or not found, the row is
            // too short to reach it, or its trimmed cell is empty.
            if (sampleNameCol == null || !_columnIndices.TryGetValue(sampleNameCol, out var sampleNameIdx))
                return null;

            if (sampleNameIdx >= row.Count) 
                return null;

            var sampleName = row[sampleNameIdx].Trim();
            if (string.IsNullOrEmpty(sampleName)) 
                return null;

            var result = new SampleResult
            {
                SampleName = sampleName,
                SourceRowNumber = rowNumber
            };

            // Roles are compared with case-sensitive ==, and only the first column with a given
            // role is read.
            var labNumberCol = _format.Columns.FirstOrDefault(c => c.Role == "LabNumber");
            if (labNumberCol != null && _columnIndices.TryGetValue(labNumberCol, out var labIdx) && labIdx < row.Count)
                result.LabNumber = row[labIdx].Trim();

            var depthCol = _format.Columns.FirstOrDefault(c => c.Role == "SampleDepth");
            if (depthCol != null && _columnIndices.TryGetValue(depthCol, out var depthIdx) && depthIdx < row.Count)
                result.SampleDepth = row[depthIdx].Trim();

            var depthStartCol = _format.Columns.FirstOrDefault(c => c.Role == "SampleDepthStart");
            if (depthStartCol != null && _columnIndices.TryGetValue(depthStartCol, out var depthStartIdx) && depthStartIdx < row.Count)
            {
                var depthStart = row[depthStartIdx].Trim();
                result.SampleDepthStart = depthStart;
                // A depth-start column overwrites any value read from a SampleDepth column, so the
                // start and end pair takes priority.
                result.SampleDepth = depthStart;
            }

            var depthEndCol = _format.Columns.FirstOrDefault(c => c.Role == "SampleDepthEnd");
            if (depthEndCol != null && _columnIndices.TryGetValue(depthEndCol, out var depthEndIdx) && depthEndIdx < row.Count)
            {
                var depthEnd = row[depthEndIdx].Trim();
                result.SampleDepthEnd = depthEnd;

                // The end is appended to whatever SampleDepth now holds: start "0" and end "15"
                // give "0-15", while an empty start leaves SampleDepth empty.
                if (!string.IsNullOrEmpty(depthEnd) && !string.IsNullOrEmpty(result.SampleDepth))
                    result.SampleDepth = $"{result.SampleDepth}-{depthEnd}";
            }

            var measurementColumns = _format.GetMeasurementColumns();
            foreach (var col in measurementColumns)
            {
                // Missing columns, short rows and blank cells are skipped silently, so a sample
                // can have fewer results than the format lists.
                if (!_columnIndices.TryGetValue(col, out var idx)) 
                    continue;
                if (idx >= row.Count) 
                    continue;

                var rawValue = row[idx].Trim();
                if (string.IsNullOrEmpty(rawValue)) 
                    continue;

                // Only a FixedUnitSource supplies a unit here; any other unit source, or a fixed
                // unit of null, yields an empty string.
                var unitValue = col.Unit is FixedUnitSource fixedUnit ? fixedUnit.Unit ?? "" : "";
                var testResult = new TestResult
                {
                    Nutrient = col.Nutrient,
                    Method = col.Method,
                    Unit = unitValue,
                    Value = NormalizeValue(rawValue),
                    MapsTo = col.MapsTo
                };

                result.Results.Add(testResult);
            }

            return result;
        }

        public List<SampleResult> ProcessAllRows(List<List<string>> rows, List<string>? warnings = null)
        {
            var results = new List<SampleResult>();
            int dataStart = _format.GetDataStartRowIndex();

            // Validate unit row if present in this format
            if (dataStart < rows.Count)
            {
                var potentialUnitRow = rows[dataStart];
                foreach (var col in _format.Columns)
                {
                    if (col.Role != "NotImported")
                        continue;  // Only NotImported columns are checked

                    if (!string.IsNullOrEmpty(col.ExpectedValue) &&
                        _columnIndices.TryGetValue(col, out int colIdx) &&
                        colIdx < potentialUnitRow.Count)
                    {
                        string actual = potentialUnitRow[colIdx].Trim();
                        // The cell is trimmed and case is ignored, so "MG/KG " matches "mg/kg"; on
                        // a mismatch results is still empty, so the caller gets an empty list and
                        // one warning.
                        if (!string.Equals(col.ExpectedValue, actual, StringComparison.OrdinalIgnoreCase))
                        {
                            warnings?.Add(
                                $"Unit column mismatch at '{col.PrimaryHeader}' (position {colIdx}): " +
                                $"expected '{col.ExpectedValue}', found '{actual}'. The lab may have changed their format.");

                            // Stop processing samples with incorrect unit mapping
                            return results;
                        }
                    }
                }
            }

            var sampleNameCol = _format.GetSampleNameColumn();
            if (sampleNameCol == null)
            {
                warnings?.Add("Format has no SampleName column — cannot extract samples");
                return results;
            }

            if (!_columnIndices.ContainsKey(sampleNameCol))
            {
                warnings?.Add($"SampleName column '{sampleNameCol.PrimaryHeader}' not found in data headers");
                return results;
            }

            for (int i = dataStart; i < rows.Count; i++)
            {
                // i + 1 gives a one-based position in rows: with data starting at index 2 the
                // first sample is numbered 3. Every null from ProcessRow, whatever its cause, is
                // logged with the same skipped message.
                var sample = ProcessRow(rows[i], i + 1);
                if (sample != null)
                    results.Add(sample);
                else
                    warnings?.Add($"Row {i + 1}: skipped — sample name is empty");
            }

            return results;
        }

        private int FindColumnIndex(FormatColumn column, List<string> headers)
        {
            // A composite column cannot be resolved without the unit row; otherwise each header is
            // paired with the unit cell at the same index, or passed alone when the unit row is
            // shorter.
            if (column.HasCompositeHeader)
            {
                if (_unitRow == null)
                    return -1;

                for (int i = 0; i < headers.Count; i++)
                {
                    var headerParts = new List<string> { headers[i] };
                    if (i < _unitRow.Count)
                        headerParts.Add(_unitRow[i]);

                    if (column.MatchesCompositeHeader(headerParts))
                        return i;
                }
                return -1;
            }

            for (int i = 0; i < headers.Count; i++)
            {
                if (column.MatchesHeader(headers[i]))
                    return i;
            }
            return -1;
        }

        private string NormalizeValue(string value)
        {
            // Any value starting with "<" becomes "0", e.g. "<0.5" gives "0"; a value starting
            // with ">" keeps its limit, e.g. ">100" gives "100". Other text is kept unparsed.
            if (value.StartsWith("<"))
                return "0";
            // The remainder is trimmed, so "> 100" also gives "100".
            if (value.StartsWith(">"))
                return value.Substring(1).Trim();
            return value;
        }
    }
}

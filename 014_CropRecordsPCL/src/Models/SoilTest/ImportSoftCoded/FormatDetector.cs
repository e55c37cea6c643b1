using System;
using System.Collections.Generic;
using System.Linq;

using CropRecordsPCL.Models.SoilTest.ImportSoftCoded.Models;

namespace CropRecordsPCL.Models.SoilTest.ImportSoftCoded
{
    public class FormatDetector
    {
        private readonly List<SoilTestFormat> _formats;
        /// <summary>
        /// Fewer matched columns than this rejects the format even when every file column was found
        /// in order.
        /// </summary>
        private const int MinMatchFingerprint = 6;

        public FormatDetector(IEnumerable<SoilTestFormat> formats)
        {
            _formats = formats.ToList();
        }

        /// <summary>
        /// Detect format at the declared HeaderRowIndex (strict matching).
        /// </summary>
        public FormatDetectionResult Detect(List<List<string>> rows)
        {
            if (rows.Count == 0)
                return FormatDetectionResult.Failed("File is empty");

            // Formats are tried in list order and the first success wins, so a broader format
            // earlier in the list can shadow a narrower one.
            foreach (var format in _formats)
            {
                var result = TryMatchFormat(format, rows);
                if (result.Success)
                    return result;
            }

            return FormatDetectionResult.Failed("No matching format found");
        }

        /// <summary>
        /// Detect format by searching candidate header rows 0..maxHeaderSearchRows,
        /// using the top MinMatchFingerprint columns as fingerprint.
        /// Matches must be full-width (all columns accounted for) to avoid
        /// partial matches on superset formats like ALS.
        /// </summary>
        public FormatDetectionResult DetectWithHeaderSearch(List<List<string>> rows, int maxHeaderSearchRows = 5)
        {
            if (rows.Count == 0)
                return FormatDetectionResult.Failed("File is empty");

            // Row-major order: every format is tried on row 0 before any on row 1, so the earliest
            // plausible header row wins. The search is capped at the file's row count.
            for (int candidateRow = 0; candidateRow < Math.Min(maxHeaderSearchRows, rows.Count); candidateRow++)
            {
                foreach (var format in _formats)
                {
                    var result = TryMatchFormat(format, rows, candidateRow);
                    if (result.Success)
                        return result;
                }
            }

            return FormatDetectionResult.Failed("No matching format found");
        }

        private FormatDetectionResult TryMatchFormat(SoilTestFormat format, List<List<string>> rows, int? overrideHeaderRow = null)
        {
            // The override moves the header row; the unit row keeps its declared offset from the
            // header row.
            var headerRowIndex = overrideHeaderRow ?? format.HeaderRowIndex;
            if (headerRowIndex >= rows.Count)
                return FormatDetectionResult.Failed("Header row index out of range");

            var headers = rows[headerRowIndex];

            List<string>? unitRow = null;
            var unitRowIndex = format.UnitRowIndex + headerRowIndex - format.HeaderRowIndex;
            if (unitRowIndex.HasValue && unitRowIndex.Value >= 0 && unitRowIndex.Value < rows.Count)
                unitRow = rows[unitRowIndex.Value];

            // Forward-only scan: each CSV column must match the next format column
            // (in format order) at or after the current position.
            // This handles format columns appearing in different relative orders
            // while enforcing that CSV columns aren't silently skipped.
            int formatCursor = 0;
            int matched = 0;

            for (int csvIdx = 0; csvIdx < headers.Count; csvIdx++)
            {
                bool found = false;
                while (formatCursor < format.Columns.Count)
                {
                    var col = format.Columns[formatCursor];

                    if (ColumnMatchesAt(col, headers, unitRow, csvIdx))
                    {
                        matched++;
                        formatCursor++;
                        found = true;
                        break;
                    }

                    // A skipped format column can never match a later file column, so format
                    // columns absent from the file are allowed but out-of-order ones fail the
                    // match.
                    formatCursor++; // Skip this format column, try next
                }

                // Every file column must consume a format column; one unmatched header rejects the
                // whole format.
                if (!found)
                    return FormatDetectionResult.Failed($"CSV column '{headers[csvIdx]}' not found in format");
            }

            // Enforce minimum fingerprint match count — rejects thin matches on
            // superset formats like ALS whose columns are a superset of SSML's.
            if (matched < MinMatchFingerprint)
                return FormatDetectionResult.Failed($"Insufficient column matches ({matched}, need {MinMatchFingerprint})");

            var columnIndexByHeader = BuildColumnIndexMap(headers);
            return FormatDetectionResult.Matched(format, headerRowIndex, headers, unitRow, columnIndexByHeader);
        }

        /// <summary>
        /// Check whether a format column matches the CSV column at a given index.
        /// For composite headers, builds the combined header from headerRow + unitRow.
        /// </summary>
        private static bool ColumnMatchesAt(FormatColumn column, List<string> headers, List<string>? unitRow, int csvIdx)
        {
            if (column.HasCompositeHeader)
            {
                if (unitRow == null) return false;
                // A unit row shorter than the header row gives a one-part header for that column
                // instead of throwing.
                var headerParts = new List<string> { headers[csvIdx] };
                if (csvIdx < unitRow.Count)
                    headerParts.Add(unitRow[csvIdx]);
                return column.MatchesCompositeHeader(headerParts);
            }
            return column.MatchesHeader(headers[csvIdx]);
        }

        private Dictionary<string, int> BuildColumnIndexMap(List<string> headers)
        {
            var map = new Dictionary<string, int>(StringComparer.OrdinalIgnoreCase);
            var counts = new Dictionary<string, int>(StringComparer.OrdinalIgnoreCase);

            for (int i = 0; i < headers.Count; i++)
            {
                // Keys are trimmed and compared case-insensitively, so "pH " and "PH" collide as
                // duplicates.
                var header = headers[i].Trim();
                // Blank headers get positional keys, e.g. index 3 becomes "Column3".
                if (string.IsNullOrEmpty(header))
                    header = $"Column{i}";

                if (map.ContainsKey(header))
                {
                    // Duplicate header — disambiguate
                    if (!counts.ContainsKey(header))
                        counts[header] = 1;
                    // The first copy keeps the plain key and the second gets "_2": headers A, A, A
                    // map to A=0, A_2=1, A_3=2.
                    counts[header]++;

                    // Use a suffixed key, but we need to track primary for lookups
                    var suffixedKey = $"{header}_{counts[header]}";
                    map[suffixedKey] = i;
                }
                else
                {
                    map[header] = i;
                }
            }

            return map;
        }
    }
}

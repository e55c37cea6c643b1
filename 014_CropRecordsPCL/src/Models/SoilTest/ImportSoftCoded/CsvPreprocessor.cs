using System;
using System.Collections.Generic;
using System.Linq;
using CropRecordsPCL.Models.SoilTest.ImportSoftCoded.Models;

namespace CropRecordsPCL.Models.SoilTest.ImportSoftCoded
{
    public class CsvCleanResult
    {
        public int PreambleRowsRemoved { get; set; }
        public int BlankRowsRemoved { get; set; }
        public int LeftColumnsRemoved { get; set; }
        public List<List<string>> Rows { get; set; } = new();
    }

    public class CsvPreprocessor
    {
        public CsvCleanResult Clean(List<List<string>> rows)
        {
            // An empty or null input gives an empty result with all counts at zero.
            if (rows == null || rows.Count == 0)
                return new CsvCleanResult { Rows = new List<List<string>>() };

            // The header is the first row with the widest content, so shorter title or preamble
            // rows above it are dropped.
            int headerRowIndex = DetectHeaderRow(rows);

            var preambleRows = RemovePreamble(rows, headerRowIndex);
            var blankRows = RemoveBlankRows(preambleRows);

            // Every row after the header had fewer than five non-empty cells, the header included,
            // so they are all counted as blank.
            if (blankRows.Count == 0)
            {
                return new CsvCleanResult
                {
                    Rows = new List<List<string>>(),
                    PreambleRowsRemoved = headerRowIndex,
                    BlankRowsRemoved = preambleRows.Count
                };
            }

            // Done after blank rows are removed, so sparse rows that fill leading columns cannot
            // stop those columns being removed.
            int leftRemoved = RemoveEmptyLeftColumns(blankRows);
            // This runs after left columns are removed, so Column_N numbers come from the trimmed
            // positions.
            LabelUnnamedColumns(blankRows);
            return new CsvCleanResult
            {
                Rows = blankRows,
                PreambleRowsRemoved = headerRowIndex,
                BlankRowsRemoved = preambleRows.Count - blankRows.Count,
                LeftColumnsRemoved = leftRemoved,
            };
        }

        // -------------------------------------------------------------------
        // Step 1: identify the header row (widest content row = table boundary)
        // Trailing empty or whitespace-only cells do not count toward a row's
        // effective width. This ensures that rows with many blank trailing
        // separator cells do not outscore the real header row.
        // -------------------------------------------------------------------
        private static int DetectHeaderRow(List<List<string>> rows)
        {
            int maxWidth = 0;
            foreach (var row in rows)
            {
                // Trailing blanks don't count, for example ["a","b","",""] has width 2.
                int w = ContentWidth(row);
                if (w > maxWidth) maxWidth = w;
            }

            // Return the first row with a valid content width equal to the absolute maximum width
            for (int i = 0; i < rows.Count; i++)
            {
                if (ContentWidth(rows[i]) == maxWidth)
                    return i;
            }
            // Only reached with no rows, since some row always matches the maximum.
            return 0;
        }

        private static int ContentWidth(List<string> row)
        {
            int w = row.Count;
            while (w > 0 && string.IsNullOrWhiteSpace(row[w - 1]))
                w--;
            return w;
        }

        // -------------------------------------------------------------------
        // Step 2: remove all preamble rows
        // -------------------------------------------------------------------
        private static List<List<string>> RemovePreamble(
            List<List<string>> rows, int firstTableRow)
        {
            // The header row is kept as the first row of the result.
            return rows.GetRange(firstTableRow, rows.Count - firstTableRow);
        }

        // -------------------------------------------------------------------
        // Step 3: remove sparse rows (< 5 non-empty cells)
        // -------------------------------------------------------------------
        private static List<List<string>> RemoveBlankRows(List<List<string>> rows)
        {
            // A header with fewer than five non-empty cells is also removed, so rows[0] might then
            // not be the header.
            return rows.Where(row => row.Count(f => !string.IsNullOrWhiteSpace(f)) >= 5).ToList();
        }

        // -------------------------------------------------------------------
        // Step 4: remove leading empty columns
        // If all rows share a common run of empty leading columns, remove those
        // columns from every row.  This normalises column indices for format
        // matching so that col[0] always falls inside the format definition.
        // -------------------------------------------------------------------
        private static int RemoveEmptyLeftColumns(List<List<string>> rows)
        {
            if (rows.Count == 0) return 0;

            int maxCols = rows.Max(r => r.Count);
            int toRemove = 0;
            for (int col = 0; col < maxCols; col++)
            {
                // A column counts as empty when every row is blank or too short there. The scan
                // stops at the first column with content.
                if (rows.All(r => col >= r.Count || string.IsNullOrWhiteSpace(r[col])))
                    toRemove++;
                else
                    break;
            }

            if (toRemove > 0)
            {
                for (int r = 0; r < rows.Count; r++)
                {
                    // Rows no longer than the removed run become empty lists.
                    if (rows[r].Count > toRemove)
                        rows[r] = rows[r].GetRange(toRemove, rows[r].Count - toRemove);
                    else
                        rows[r] = new List<string>();
                }
            }
            return toRemove;
        }

        // -------------------------------------------------------------------
        // Step 5: cap columns at a maximum of 100 to avoid edge cases where
        // the provided cleaning logic does not catch all edge cases
        // of weird data (stray cells, unexpected spacers, etc.).
        // -------------------------------------------------------------------
        public static List<List<string>> CapColumns(
            List<List<string>> rows, int maxColumns = 100)
        {
            // Always returns new lists, so callers can change the result without touching the
            // input; null input gives an empty list.
            if (rows == null || rows.Count == 0)
                return rows?.Select(r => new List<string>(r)).ToList() ?? new List<List<string>>();

            // Rows are cut to the first maxColumns cells; shorter rows are copied whole.
            return rows.Select(r => r.Count <= maxColumns ? new List<string>(r) : r.GetRange(0, maxColumns)).ToList();
        }

        // -------------------------------------------------------------------
        // Step 6: label remaining unnamed columns (fallback for junk/comment columns)
        // Any header cell that is still null/empty/whitespace after cleaning
        // gets a positional label.
        // -------------------------------------------------------------------
        private static void LabelUnnamedColumns(List<List<string>> rows)
        {
            // Assumes rows[0] is the header, which holds unless the header was dropped as sparse.
            if (rows.Count == 0) return;
            var headers = rows[0];
            for (int i = 0; i < headers.Count; i++)
            {
                if (string.IsNullOrWhiteSpace(headers[i]))
                    headers[i] = $"Column_{i + 1}";
            }
        }

        // -------------------------------------------------------------------
        // Update a matched format's column indices to align with preprocessed
        // data. When a format match succeeds, ensure each column's Header
        // list is populated from the actual file data so the format driver
        // can locate headers via positional lookup.
        // -------------------------------------------------------------------
        public static void UpdateFormatColumnsFromData(
            Models.SoilTestFormat format,
            List<List<string>> rows,
            int headerRowIndex)
        {
            // A negative index is not checked here and would throw.
            if (headerRowIndex >= rows.Count) return;

            var headerRow = rows[headerRowIndex];

            // Stops at whichever is shorter: extra format columns keep their old headers, and
            // extra data columns are ignored.
            for (int i = 0; i < format.Columns.Count && i < headerRow.Count; i++)
            {
                var col = format.Columns[i];
                // Only the first header is replaced; any other header aliases are kept.
                if (col.Header.Count > 0)
                {
                    col.Header[0] = headerRow[i];
                }
                else
                {
                    col.Header = new List<string> { headerRow[i] };
                }

                // Unnamed columns found in data => fallback/junk
                if (string.IsNullOrEmpty(col.Role) && string.IsNullOrEmpty(col.Nutrient))
                {
                    // A column with neither role nor nutrient is marked NotImported so it is
                    // skipped in import.
                    col.Role = "NotImported";
                }
            }
        }

        // -------------------------------------------------------------------
        // Prepare a CSV data set and matched format for import driver processing.
        // -------------------------------------------------------------------
        public static ImportPreProcessResult PreProcessForImport(
            List<List<string>> cleanedRows,
            Models.SoilTestFormat format)
        {
            if (cleanedRows.Count == 0)
                return ImportPreProcessResult.Failed("No rows to process");

            // Verify the format still matches the cleaned data
            // Using a temporary detector to leverage search logic
            var detector = new FormatDetector(new[] { format });
            // Finds the header within the first rows of the cleaned data, whose top rows may
            // differ from the format's own layout.
            var detection = detector.DetectWithHeaderSearch(cleanedRows, 5);
            if (!detection.Success)
                return ImportPreProcessResult.Failed(detection.ErrorMessage ?? "Format verification failed");

            // Use the passed format with the header row found by the detector
            var updatedFormat = format;
            // The detector's row index is used instead of the format's HeaderRowIndex, to match
            // the cleaned rows.
            int headerRowIndex = detection.HeaderRowIndex;

            // Align format column indices with the current rows
            UpdateFormatColumnsFromData(updatedFormat, cleanedRows, headerRowIndex);

            return new ImportPreProcessResult
            {
                Success = true,
                Rows = cleanedRows,
                Format = updatedFormat,
                Detection = detection
            };
        }

        // -------------------------------------------------------------------
        // Debug diagnostics — all compile out for production builds.
        // Writes to Desktop so files are easy to find.
        // -------------------------------------------------------------------
        private static string DebugDesktopPath => Environment.GetFolderPath(Environment.SpecialFolder.DesktopDirectory);

        /// <summary>
        /// Calls to these methods, and their arguments, are removed unless DEBUG is defined.
        /// </summary>
        [System.Diagnostics.Conditional("DEBUG")]
        private static void DebugDumpCsv(string fileName, List<List<string>> rows)
        {
            // Errors are swallowed so a failed diagnostic write cannot abort an import.
            try
            {
                var parser = new CsvParser();
                var csv = parser.ToCsvString(rows);
                System.IO.File.WriteAllText(System.IO.Path.Combine(DebugDesktopPath, fileName), csv);
            }
            catch { /* diagnostics must not break import */ }
        }

        [System.Diagnostics.Conditional("DEBUG")]
        private static void DebugDumpText(string fileName, string content)
        {
            try
            {
                System.IO.File.WriteAllText(System.IO.Path.Combine(DebugDesktopPath, fileName), content);
            }
            catch { /* diagnostics must not break import */ }
        }

        [System.Diagnostics.Conditional("DEBUG")]
        private static void DebugDumpFormatInfo(string fileName, SoilTestFormat format)
        {
            try
            {
                var lines = new List<string>
                {
                    $"FormatId: {format.FormatId}",
                    $"DisplayName: {format.DisplayName}",
                    $"HeaderRowIndex: {format.HeaderRowIndex}",
                    $"UnitRowIndex: {format.UnitRowIndex}",
                    $"DataStartRowIndex: {format.DataStartRowIndex}",
                    $"GetDataStartRowIndex(): {format.GetDataStartRowIndex()}",
                    $"Columns ({format.Columns.Count}):"
                };
                for (int i = 0; i < format.Columns.Count; i++)
                {
                    var col = format.Columns[i];
                    lines.Add($"  [{i}] Header={col.PrimaryHeader}, Role={col.Role}, Nutrient={col.Nutrient}, Method={col.Method}");
                }
                System.IO.File.WriteAllText(System.IO.Path.Combine(DebugDesktopPath, fileName), string.Join("\n", lines));
            }
            catch { /* diagnostics must not break import */ }
        }
    }
}

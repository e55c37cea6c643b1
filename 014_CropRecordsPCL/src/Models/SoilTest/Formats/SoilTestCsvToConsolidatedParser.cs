/*
 * Turns raw CSV soil test text straight into consolidated results, with one entry per usable data
 * row keyed by a fresh GUID. ParseCsv splits the text into lines and lets SoilTestFormatDetector
 * pick the format and header line. ParseWithFormat then checks the unit lines, finds the format's
 * SampleName column and builds a SoilTestDto, NutrientsSummaryList and ConsolidatedSoilTestResult
 * for each row. Any failure returns null, including one row whose nutrients can't be set or a file
 * where no row yields a result.
 */
using CropRecordsPCL.Helper;
using CropRecordsPCL.Models.SoilTest.NutrientsSummary;
using CropRecordsPCL.Models.SoilTest.SoilTestsConsolidator;

namespace CropRecordsPCL.Models.SoilTest.Formats
{
    /// <summary>
    /// Direct parser for CSV soil tests that produces ConsolidatedSoilTestResult
    /// in one step, bypassing JSON serialization.
    /// </summary>
    public static class SoilTestCsvToConsolidatedParser
    {
        public record ParseResult(
            Dictionary<Guid, List<ConsolidatedSoilTestResult>> ConsolidatedTests,
            Dictionary<string, Guid> SampleNameToGuidMap,
            string ImportType);

        public static ParseResult? ParseCsv(string csvContent)
        {
            if (string.IsNullOrWhiteSpace(csvContent))
                return null;

            // Splitting on both '\r' and '\n' and dropping empty entries means CRLF endings and
            // blank lines leave no empty items.
            var lines = csvContent.Split(['\n', '\r'], StringSplitOptions.RemoveEmptyEntries)
                .ToList();
            if (lines.Count < 2)
                return null;

            var detectionResult = SoilTestFormatDetector.TryDetectFormat(lines);
            if (detectionResult.Format == null)
                return null;

            return ParseWithFormat(detectionResult.ProcessedLines, detectionResult.Format, detectionResult.HeaderLineNumber);
        }

        public static ParseResult? ParseWithFormat(
            List<string> lines,
            SoilTestFormat format,
            int headerLineNumber)
        {
            var consolidatedTests = new Dictionary<Guid, List<ConsolidatedSoilTestResult>>();
            var sampleGuids = new Dictionary<string, Guid>(StringComparer.OrdinalIgnoreCase);

            // Data starts after the header and its unit lines. For example, a header at index 2
            // with UnitsLineCount 1 puts the unit line at 3 and the first data row at 4.
            int currentLineNumber = headerLineNumber + 1;
            if (!format.IsUnitSetValid(lines, currentLineNumber))
                return null;
            currentLineNumber += format.UnitsLineCount;

            var sampleHeader = format.ColumnHeaderList.FirstOrDefault(h =>
                h.SoilTestDBColumn == SoilTestDBColumn.SampleName);
            if (sampleHeader == null)
                return null;

            for (int i = currentLineNumber; i < lines.Count; i++)
            {
                var line = lines[i];
                if (IsBlankLine(line))
                    continue;

                var values = SplitCsvLine(line);
                if (format.ExactNumberOfColumns && values.Count != format.ColumnHeaderList.Count)
                    continue; // Skip rows with wrong column count

                if (sampleHeader.ColumnInFile >= values.Count)
                    continue;

                var sampleName = values[sampleHeader.ColumnInFile];
                if (string.IsNullOrWhiteSpace(sampleName))
                    continue;

                // Each row gets its own GUID and result entry. For a repeated sample name, matched
                // ignoring case, the map keeps the first row's GUID.
                var guid = Guid.NewGuid();
                if (!sampleGuids.ContainsKey(sampleName))
                    sampleGuids[sampleName] = guid;

                var soilTest = new SoilTest.SoilTestDto();
                // A single row that fails to set its nutrients aborts the whole parse.
                if (!SoilTestHelper.TrySetNutrients(soilTest, format.ColumnHeaderList, values))
                    return null;

                if (string.IsNullOrEmpty(soilTest.SampleDepth))
                {
                    var depthError = string.Empty;
                    SoilTestHelper.GetFormattedSoilTestSampleDepth(
                        soilTest.SampleDepth, 0, 8, "in",
                        SwatConstants.SoilTests.Depths.SubSoil, out var formatted, ref depthError);
                    soilTest.SampleDepth = formatted;
                }

                var summary = new NutrientsSummaryList();
                summary.UpdateNutrientSummary(soilTest);

                var consolidated = new ConsolidatedSoilTestResult(
                    sampleName, guid, summary, null);
                consolidatedTests[guid] = [consolidated];
            }

            if (consolidatedTests.Count == 0)
                return null;

            return new ParseResult(consolidatedTests, sampleGuids, format.ImportType);
        }

        private static List<string> SplitCsvLine(string line)
        {
            // Splits only on commas followed by an even number of quotes, which are the commas
            // outside quoted fields, so a,"b,c",d gives three fields.
            return [.. System.Text.RegularExpressions.Regex.Split(line, @",(?=(?:[^""]*""[^""]*"")*[^""]*$)")
                .Select(p => p.Trim().RemoveQuotes())];
        }

        private static bool IsBlankLine(string line)
        {
            // A line with at most two distinct characters counts as blank, for example ",,,," or
            // ", , ,", which are rows of empty cells.
            var uniqueChars = new HashSet<char>(line);
            return uniqueChars.Count <= 2;
        }
    }
}

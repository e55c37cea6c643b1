using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace CropRecordsPCL.Models.SoilTest.Formats.NutrientAdvantage;

/// <summary>
/// Reshapes a Nutrient Advantage CSV, which has a name row, a unit row and then data, into a
/// single-header CSV with a combined "Sample Depth" column.
/// </summary>
public class NutrientAdvantageCSVLoader
{
    /// <summary>
    /// Any exception during reshaping returns the input lines unchanged. A file that is too short,
    /// or not in this layout, is therefore passed on as-is instead of failing here.
    /// </summary>
    public List<string> NutrientAdvantageCSVLines(List<string> importFilesLines)
    {

        var formattedLines = new List<string>();
        try
        {
            formattedLines = FormatNutrientAdvantageCSV(importFilesLines);
        }
        catch (Exception)
        {
            formattedLines = importFilesLines;
        }
        return formattedLines;
    }

    private List<string> FormatNutrientAdvantageCSV(List<string> importFileLines)
    {
        // Merge metadata with header, filter rows, and output unique columns
        var allRows = importFileLines.Select(line => ParseNutrientAdvantageCSVLine(line).ToArray()).ToList();
        // Header names are the name row joined with the unit row. Example: "Phosphorus" with unit
        // "ppm" becomes "Phosphorus ppm". A blank unit keeps the bare name. Zip stops at the
        // shorter of the two rows.
        var combinedHeaders = allRows[0].Zip(allRows[1], (name, unit) => string.IsNullOrWhiteSpace(unit) ? name : $"{name} {unit}").ToArray();

        var uniqueHeaders = new Dictionary<string, int>();
        for (var i = 0; i < combinedHeaders.Length; i++)
        {
            if (!string.IsNullOrWhiteSpace(combinedHeaders[i]))
            {
                // When a header name repeats, the later column wins only if the earlier one is
                // blank in every data row and the later one has a value. Otherwise the first
                // occurrence is kept.
                if (uniqueHeaders.ContainsKey(combinedHeaders[i]))
                {
                    // Check if the column has no values in the tail rows
                    if (allRows.Skip(2).All(row => string.IsNullOrWhiteSpace(row[uniqueHeaders[combinedHeaders[i]]])) &&
                        allRows.Skip(2).Any(row => !string.IsNullOrWhiteSpace(row[i])))
                    {
                        uniqueHeaders[combinedHeaders[i]] = i; // Update index to the new column
                    }
                }
                else
                {
                    uniqueHeaders[combinedHeaders[i]] = i; // Add new column
                }
            }
        }

        // Points one past the end of the first data row. Each data row is widened by one below, so
        // this index lands on the merged depth.
        uniqueHeaders.Add("Sample Depth", allRows[2].Length);

        // Looks up the from/to depth columns by combined header text that starts with the
        // expected name, ignoring case, so an appended unit still matches.
        var fromKey = uniqueHeaders.Keys.FirstOrDefault(k => k.StartsWith("Sample Depth From", StringComparison.OrdinalIgnoreCase));
        var toKey = uniqueHeaders.Keys.FirstOrDefault(k => k.StartsWith("Sample Depth To", StringComparison.OrdinalIgnoreCase));

        // a column in the Nutrient Advantage cvs is 'Sample depth from', and the other is 'Sample depth to'
        //we need to combine these into one column
        for (var x = 2; x < allRows.Count; x++)
        {
            var currentRow = allRows[x];
            Array.Resize(ref currentRow, currentRow.Length + 1);
            var mergedSampleDepth = string.Empty;
            if (fromKey != null && toKey != null)
            {
                var from = currentRow[uniqueHeaders[fromKey]];
                var to = currentRow[uniqueHeaders[toKey]];
                // Example: from 0 and to 6 gives "0-6 in".
                mergedSampleDepth = from + "-" + to + " in"; //hard coding inches for now
            }
            currentRow[(currentRow.Length - 1)] = mergedSampleDepth;
            allRows[x] = currentRow;
        }

        // Construct filteredLines using only relevant columns from each row, preserving order
        var filteredLines = new List<string>();

        // Add header
        filteredLines.Add(string.Join(",", uniqueHeaders.Keys));

        // Process each row except header and subheader
        for (var i = 2; i < allRows.Count; i++)
        {
            var filteredRow = new StringBuilder();
            foreach (var index in uniqueHeaders.Values)
            {
                if (filteredRow.Length > 0) filteredRow.Append(",");
                // A shorter row gets an empty cell for a missing index. The comma is still added,
                // so the column count matches the header.
                if (allRows[i].Length > index)
                {
                    filteredRow.Append(allRows[i][index]);
                }
            }
            filteredLines.Add(filteredRow.ToString());
        }

        return filteredLines;
    }

    /// <summary>
    /// Splits one CSV line while honouring double quotes. A doubled quote inside a quoted field
    /// becomes a literal quote. A comma inside quotes becomes a space, so the output can be joined
    /// with commas again. '&lt;' and '&gt;' outside quotes are dropped, so "&lt;5" becomes "5".
    /// </summary>
    private List<string> ParseNutrientAdvantageCSVLine(string line)
    {
        var cleanedLine = new List<string>();
        var currentCell = new StringBuilder();
        var insideQuotes = false;

        for (var i = 0; i < line.Length; i++)
        {
            var currentChar = line[i];

            if (currentChar == '"')
            {
                // Toggle the insideQuotes flag
                if (insideQuotes && i + 1 < line.Length && line[i + 1] == '"')
                {
                    // This is an escaped double quote within a quoted field
                    currentCell.Append('"');
                    i++; // Skip the next character
                }
                else
                {
                    insideQuotes = !insideQuotes;
                }
            }
            else if (insideQuotes && currentChar == ',')
            {
                // Replace comma within quoted values with a space
                currentCell.Append(' ');
            }
            else if (!insideQuotes && currentChar == ',')
            {
                // Add cell to the row
                cleanedLine.Add(currentCell.ToString());
                currentCell.Clear();
            }
            else
            {
                switch (currentChar)
                {
                    case '<':
                    case '>':
                        continue;
                }

                // Append other characters to the current cell
                currentCell.Append(currentChar);
            }
        }

        // Add the last cell
        cleanedLine.Add(currentCell.ToString());


        return cleanedLine;
    }
}

using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace CropRecordsPCL.Models.SoilTest.ImportSoftCoded
{
    /// <summary>
    /// Parses CSV content into rows of trimmed fields, respecting RFC 4180 quoting rules:
    /// - Quoted fields may contain commas and newlines
    /// - Consecutive double-quote characters within a quoted field represent a literal quote
    /// - Field-level trimming is applied to all fields
    /// - Line breaks inside quoted fields are preserved
    /// </summary>
    public class CsvParser
    {
        /// <summary>
        /// Parses a single CSV line into a list of trimmed field values.
        /// </summary>
        public List<string> ParseLine(string line)
        {
            var fields = new List<string>();
            // An empty line gives zero fields, not one empty field.
            if (string.IsNullOrEmpty(line))
                return fields;

            var sb = new StringBuilder();
            bool inQuotes = false;
            int i = 0;

            while (i < line.Length)
            {
                char c = line[i];

                if (inQuotes)
                {
                    if (c == '"')
                    {
                        // A doubled quote inside quotes is a literal quote; both characters are
                        // consumed.
                        if (i + 1 < line.Length && line[i + 1] == '"')
                        {
                            // Escaped quote inside quoted field
                            sb.Append('"');
                            i += 2;
                        }
                        else
                        {
                            // End of quoted field
                            inQuotes = false;
                            i++;
                        }
                    }
                    else
                    {
                        sb.Append(c);
                        i++;
                    }
                }
                else
                {
                    // A quote opens quoting anywhere in a field, not just at its start, for
                    // example ab"c,d"e gives one field abc,de.
                    if (c == '"')
                    {
                        inQuotes = true;
                        i++;
                    }
                    else if (c == ',')
                    {
                        // Trimming happens after unquoting, so spaces inside quotes at a field's
                        // edges are lost too.
                        fields.Add(sb.ToString().Trim());
                        sb.Clear();
                        i++;
                    }
                    else
                    {
                        sb.Append(c);
                        i++;
                    }
                }
            }

            // Last field
            fields.Add(sb.ToString().Trim());
            return fields;
        }

        /// <summary>
        /// Parses full CSV text that may contain quoted multi-line fields.
        /// Reads line-by-line, buffering while inside an open quoted field (odd quote count),
        /// and emitting a complete CSV row once the buffer has an even quote count.
        /// </summary>
        public List<List<string>> ParseAll(string content)
        {
            var rows = new List<List<string>>();
            // Lone "\r" line endings are not split on. A trailing newline gives a final empty
            // line, which ParseLine turns into an empty row.
            string[] lines = content.Split(new[] { "\r\n", "\n" }, StringSplitOptions.None);
            string? buffer = null;

            foreach (string rawLine in lines)
            {
                // Lines joined inside a quoted field get "\n" whatever the file's line ending was.
                string current = buffer != null ? buffer + "\n" + rawLine : rawLine;

                // Count quote characters in the current buffer
                int quoteCount = 0;
                for (int i = 0; i < current.Length; i++)
                {
                    if (current[i] == '"')
                        quoteCount++;
                }

                // Quotes in the whole buffer are counted, and escaped "" pairs add two, so they
                // keep parity. The count is redone on each added line.
                if (quoteCount % 2 != 0)
                {
                    // Odd quote count = inside a quoted field
                    buffer = current;
                    continue;
                }

                // Complete row
                buffer = null;
                // A row with a blank line gives an empty list, not a row with one empty field.
                rows.Add(ParseLine(current));
            }

            // Handle any remaining buffer (unclosed quote at end)
            if (buffer != null)
                rows.Add(ParseLine(buffer));

            return rows;
        }

        public List<List<string>> ParseFile(string filePath)
        {
            // ReadAllText detects the encoding from a BOM and otherwise reads UTF-8.
            string content = System.IO.File.ReadAllText(filePath);
            return ParseAll(content);
        }

        /// <summary>
        /// Joins a list of row fields back into a CSV string, quoting fields that contain commas, quotes or line breaks.
        /// </summary>
        public string ToCsvString(List<List<string>> rows)
        {
            var sb = new StringBuilder();
            foreach (var row in rows)
            {
                for (int i = 0; i < row.Count; i++)
                {
                    if (i > 0) sb.Append(',');
                    var val = row[i] ?? "";
                    // Quotes any value ParseAll would otherwise split or read as quoted. Leading
                    // or trailing spaces are not quoted, so they are lost on re-parse.
                    if (val.Contains(',') || val.Contains('"') || val.Contains('\n') || val.Contains('\r'))
                    {
                        sb.Append('"');
                        sb.Append(val.Replace("\"", "\"\""));
                        sb.Append('"');
                    }
                    else
                    {
                        sb.Append(val);
                    }
                }
                // Every row ends with CRLF, the last one included.
                sb.Append("\r\n");
            }
            return sb.ToString();
        }

        /// <summary>
        /// Returns true if the row is entirely blank (all empty or whitespace).
        /// </summary>
        public bool IsBlankLine(List<string> fields)
        {
            // True for an empty list too.
            return fields.TrueForAll(string.IsNullOrWhiteSpace);
        }

        /// <summary>
        /// Returns all unique non-empty, trimmed values from the row's fields.
        /// </summary>
        public HashSet<string> GetUniqueNonEmptyValues(List<string> fields)
        {
            // The ignore-case set keeps whichever casing appears first.
            return fields
                .Where(f => !string.IsNullOrWhiteSpace(f))
                .Select(f => f.Trim())
                .ToHashSet(StringComparer.OrdinalIgnoreCase);
        }
    }
}

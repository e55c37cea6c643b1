/*
 * Reads soil test format definitions from JSON text, from single files or from a whole directory,
 * rejects definitions missing required fields, and writes a format back to indented JSON. Every
 * load path goes through LoadFromJson, so each format is validated before a file name is attached
 * to it.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.Json;
using System.Text.Json.Serialization;

using CropRecordsPCL.Models.SoilTest.ImportSoftCoded.Models;

namespace CropRecordsPCL.Models.SoilTest.ImportSoftCoded
{
    public class FormatLoader
    {
        /// <summary>
        /// Property names match regardless of case, and JSON comments and trailing commas are
        /// accepted in format files.
        /// </summary>
        private static readonly JsonSerializerOptions JsonOptions = new()
        {
            PropertyNameCaseInsensitive = true,
            ReadCommentHandling = JsonCommentHandling.Skip,
            AllowTrailingCommas = true
        };

        public SoilTestFormat LoadFromJson(string json)
        {
            var format = JsonSerializer.Deserialize<SoilTestFormat>(json, JsonOptions);
            // Deserialize returns null when the JSON text is the literal null, which is turned
            // into an exception here.
            if (format == null)
                throw new InvalidOperationException("Failed to deserialize format JSON");

            ValidateFormat(format);
            return format;
        }

        public SoilTestFormat LoadFromFile(string filePath)
        {
            var json = File.ReadAllText(filePath);
            var format = LoadFromJson(json);
            // Set after validation, so ValidateFormat does not require it; for
            // "formats/example.json" it becomes "example".
            format.SourceFileName = Path.GetFileNameWithoutExtension(filePath);
            return format;
        }

        public List<SoilTestFormat> LoadFromDirectory(string directoryPath)
        {
            var formats = new List<SoilTestFormat>();

            foreach (var file in Directory.GetFiles(directoryPath, "*.json"))
            {
                try
                {
                    var format = LoadFromFile(file);
                    formats.Add(format);
                }
                catch (Exception ex)
                {
                    // One bad file aborts the whole load and no partial list is returned; the
                    // wrapped exception names the file and keeps the original as its inner
                    // exception.
                    throw new InvalidOperationException($"Failed to load format from {file}: {ex.Message}", ex);
                }
            }

            return formats;
        }

        private void ValidateFormat(SoilTestFormat format)
        {
            if (string.IsNullOrWhiteSpace(format.FormatId))
                throw new InvalidOperationException("Format must have a FormatId");

            if (string.IsNullOrWhiteSpace(format.DisplayName))
                throw new InvalidOperationException("Format must have a DisplayName");

            if (format.Columns == null || format.Columns.Count == 0)
                throw new InvalidOperationException("Format must have at least one column");

            foreach (var column in format.Columns)
            {
                // A column needs a non-empty Header list and a non-blank PrimaryHeader, and then
                // either a Role or a Nutrient.
                if (column.Header == null || column.Header.Count == 0 || string.IsNullOrWhiteSpace(column.PrimaryHeader))
                    throw new InvalidOperationException("All columns must have a header");

                if (column.Role == null && string.IsNullOrWhiteSpace(column.Nutrient))
                    throw new InvalidOperationException($"Column '{column.PrimaryHeader}' must have either a Role or a Nutrient defined");
            }
        }

        public string ToJson(SoilTestFormat format)
        {
            // The shared options are copied so the static instance is not changed;
            // IgnoreReadOnlyProperties leaves get-only properties out of the output.
            var options = new JsonSerializerOptions(JsonOptions)
            {
                WriteIndented = true,
                IgnoreReadOnlyProperties = true
            };
            return JsonSerializer.Serialize(format, options);
        }
    }
}

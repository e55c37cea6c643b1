/*
 * Carries the outcome of matching parsed file rows against a soil test format: either a failure
 * message, or the matched format with its header row, optional unit row and header-to-column map.
 */
using System.Collections.Generic;

using CropRecordsPCL.Models.SoilTest.ImportSoftCoded.Models;

namespace CropRecordsPCL.Models.SoilTest.ImportSoftCoded
{
    public class FormatDetectionResult
    {
        public bool Success { get; set; }
        public SoilTestFormat Format { get; set; }
        public int HeaderRowIndex { get; set; }
        public List<string> Headers { get; set; }
        public List<string>? UnitRow { get; set; }
        public Dictionary<string, int> ColumnIndexByHeader { get; set; }
        public string ErrorMessage { get; set; }

        /// <summary>
        /// Only Success and ErrorMessage are set, so Format, Headers and ColumnIndexByHeader stay
        /// null and HeaderRowIndex stays 0; callers must check Success before reading them.
        /// </summary>
        public static FormatDetectionResult Failed(string message) =>
            new() { Success = false, ErrorMessage = message };

        public static FormatDetectionResult Matched(
            SoilTestFormat format,
            int headerRowIndex,
            List<string> headers,
            List<string>? unitRow,
            Dictionary<string, int> columnIndexByHeader) =>
            new()
            {
                Success = true,
                Format = format,
                HeaderRowIndex = headerRowIndex,
                Headers = headers,
                UnitRow = unitRow,
                ColumnIndexByHeader = columnIndexByHeader
            };
    }
}

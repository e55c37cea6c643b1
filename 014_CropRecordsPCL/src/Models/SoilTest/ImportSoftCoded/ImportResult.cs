using System.Collections.Generic;
using CropRecordsPCL.Models.SoilTest.ImportSoftCoded.Models;

namespace CropRecordsPCL.Models.SoilTest.ImportSoftCoded
{
    /// <summary>
    /// Result of importing a soil test file
    /// </summary>
    public class ImportResult
    {
        /// <summary>
        /// Whether the import succeeded
        /// </summary>
        public bool Success { get; set; }

        /// <summary>
        /// List of processed samples with their measurements
        /// </summary>
        public List<SampleResult> Samples { get; set; } = new List<SampleResult>();

        /// <summary>
        /// Errors that occurred during import
        /// </summary>
        public List<string> Errors { get; set; } = new List<string>();

        /// <summary>
        /// Warnings (non-fatal issues)
        /// </summary>
        public List<string> Warnings { get; set; } = new List<string>();

        /// <summary>
        /// Format ID that was used for detection
        /// </summary>
        public string FormatId { get; set; }

        /// <summary>
        /// Format display name
        /// </summary>
        public string FormatDisplayName { get; set; }

        /// <summary>
        /// Create a failed result
        /// </summary>
        public static ImportResult Failed(string error)
        {
            // Success is false, and Samples and Warnings keep their empty defaults, so callers
            // never get null lists back.
            return new ImportResult
            {
                Success = false,
                Errors = new List<string> { error }
            };
        }
    }
}

using System.Collections.Generic;

namespace CropRecordsPCL.Models.SoilTest.ImportSoftCoded.Models
{
    /// <summary>
    /// Result for a single sample containing multiple nutrient measurements.
    /// This is the output of parsing a single row from the input file.
    /// </summary>
    public class SampleResult
    {
        /// <summary>
        /// Sample name/identifier from input file.
        /// </summary>
        public required string SampleName { get; set; }

        /// <summary>
        /// Lab number/sample number from input file.
        /// Optional field that provides additional sample tracking identification.
        /// </summary>
        public string? LabNumber { get; set; }

        /// <summary>
        /// Sample depth as read from input file (e.g., "0-8 in", "0-10 cm").
        /// Single value column for depth.
        /// </summary>
        public string? SampleDepth { get; set; }

        /// <summary>
        /// Sample depth start as read from input file.
        /// Start of depth such as the 0 of 0-6
        /// </summary>
        public string? SampleDepthStart { get; set; }
        /// <summary>
        /// Sample depth end as read from input file.
        /// for when end of depth is in a different column
        /// </summary>
        public string? SampleDepthEnd { get; set; }

        /// <summary>
        /// Row number in source file (1-based, after header).
        /// Used for error reporting.
        /// </summary>
        public int SourceRowNumber { get; set; }

        /// <summary>
        /// Lookup a specific nutrient result.
        /// </summary>
        /// <param name="nutrient">Nutrient name (e.g., "pH", "P", "Ca")</param>
        /// <param name="method">Optional method (e.g., "BUFFER", "MEHLICH")</param>
        /// <returns>TestResult if found; null if not present.</returns>
        public TestResult? GetResult(string nutrient, string? method = null)
        {
            // With method null, the first result for the nutrient is returned in list order,
            // whatever its method.
            return Results.FirstOrDefault(r =>
                string.Equals(r.Nutrient, nutrient, StringComparison.OrdinalIgnoreCase)
                && (method == null || string.Equals(r.Method, method, StringComparison.OrdinalIgnoreCase)));
        }

        /// <summary>
        /// Get all results matching a nutrient name.
        /// </summary>
        /// <param name="nutrient">Nutrient name to filter by</param>
        /// <returns>All matching TestResults</returns>
        public IEnumerable<TestResult> GetResults(string nutrient)
        {
            return Results.Where(r =>
                string.Equals(r.Nutrient, nutrient, StringComparison.OrdinalIgnoreCase));
        }

        /// <summary>
        /// All nutrient results for this sample.
        /// </summary>
        public List<TestResult> Results { get; set; } = new();
    }
}

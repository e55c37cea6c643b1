/*
 * Bundles the result of preparing an import: on success the format, the raw rows and the detection
 * outcome; Failed sets only Success and ErrorMessage, leaving Rows an empty list rather than null.
 */
using System.Collections.Generic;

using CropRecordsPCL.Models.SoilTest.ImportSoftCoded.Models;

namespace CropRecordsPCL.Models.SoilTest.ImportSoftCoded
{
    public class ImportPreProcessResult
    {
        public bool Success { get; set; }
        public string ErrorMessage { get; set; }
        
        public SoilTestFormat Format { get; set; }
        
        public List<List<string>> Rows { get; set; } = new();
        
        public FormatDetectionResult Detection { get; set; }

        public static ImportPreProcessResult Failed(string error) =>
            new() { Success = false, ErrorMessage = error };
    }
}

using System.Collections.Generic;

namespace CropRecordsClientDB
{
    /// <summary>
    /// Holds what ImportCSV produced: the raw CSV text, the chosen layout's validation result, and
    /// the import result, which stays null when no layout validated.
    /// </summary>
    public class TissueTestParseResult
    {
        public TissueTestRawImportValidationResult ImportValidationResult;
        public TissueTestRawImportResult RawImportResult;
        public string RawCSVData = "";
        private List<string> DebugData = new List<string>();
    }
}

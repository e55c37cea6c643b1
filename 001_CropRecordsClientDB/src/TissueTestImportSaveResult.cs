/*
 * Holds SaveImport's outcome; Status starts as "Failure" and the count starts at zero.
 */
namespace CropRecordsClientDB
{
    public class TissueTestImportSaveResult
    {
        public string Status = "Failure";
        public int NumberImported = 0;
    }
}

/*
 * Pairs one parsed tissue test with its field-assignment result, which SaveImport checks before
 * saving.
 */
namespace CropRecordsClientDB
{
    public class TissueTestImportResult
    {
        public TissueTest TissueTest;
        public TissueTestAssignFieldResult AssignFieldResult;
    }
}

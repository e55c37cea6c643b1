/*
 * Base class for report child rows, which must implement a Delete that returns a bool.
 */
namespace CropRecordsClientDB
{
    public abstract class ReportFieldBaseRow : BaseRow
    {
        public abstract bool Delete();
    }
}

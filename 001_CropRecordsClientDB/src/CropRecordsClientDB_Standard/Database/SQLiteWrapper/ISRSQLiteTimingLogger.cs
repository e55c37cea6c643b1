/*
 * Contract for recording SQL call timings, gated by CaptureTiming, and reading them back as text.
 */
namespace CropRecordsClientDB_Standard.Database.SQLiteWrapper
{
    public interface ISRSQLiteTimingLogger
    {
        void LogTimingInformation(string msg, long elapsedMilliseconds, long elapsedTicks);
        string GetText();
        public bool CaptureTiming { get; set; }
    }
}

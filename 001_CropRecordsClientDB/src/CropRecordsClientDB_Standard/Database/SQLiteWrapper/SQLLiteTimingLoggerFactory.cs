/*
 * Hands out one shared SRSQLiteTimingLogger. It is created on the first call and returned from the
 * static field on later calls, so callers share its CaptureTiming flag and its collected lines.
 */
namespace CropRecordsClientDB_Standard.Database.SQLiteWrapper
{
    public class SQLLiteTimingLoggerFactory
    {
        private static ISRSQLiteTimingLogger _TimingLogger;

        public static ISRSQLiteTimingLogger GetTimingLogger()
        {
            if (_TimingLogger != null)
            {
                return _TimingLogger;
            }

            _TimingLogger = new SRSQLiteTimingLogger();

            return _TimingLogger;
        }
    }
}

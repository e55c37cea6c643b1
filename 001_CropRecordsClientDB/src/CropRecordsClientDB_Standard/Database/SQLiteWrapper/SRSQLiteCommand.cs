/*
 * Wraps a SQLiteCommand so that each ExecuteNonQuery is timed with a Stopwatch and reported as the
 * command text plus elapsed milliseconds and ticks. Parameters exposes the inner collection so
 * values are bound before executing. Dispose releases the inner command.
 */
using System.Data.SQLite;
using System.Diagnostics;

namespace CropRecordsClientDB_Standard.Database.SQLiteWrapper
{
    public class SRSQLiteCommand : IDisposable
    {
        SQLiteCommand cmd = null;

        private ISRSQLiteTimingLogger _timingLogger;
        public SQLiteParameterCollection Parameters
        {
            get { return cmd.Parameters; }
        }

        public SRSQLiteCommand(string commandText, SQLiteConnection connection, ISRSQLiteTimingLogger timingLogger)
        {
            cmd = new SQLiteCommand(commandText, connection);
            _timingLogger = timingLogger;
        }

        public int ExecuteNonQuery()
        {
            Stopwatch stopWatch = Stopwatch.StartNew();
            var result = cmd.ExecuteNonQuery();
            stopWatch.Stop();

            // The timing logger is called without a null check, so one must be supplied to the
            // constructor.
            _timingLogger.LogTimingInformation(cmd.CommandText + " completed in", stopWatch.ElapsedMilliseconds,
                stopWatch.Elapsed.Ticks);

            return result;
        }

        public void Dispose()
        {
            cmd?.Dispose();
        }
    }
}

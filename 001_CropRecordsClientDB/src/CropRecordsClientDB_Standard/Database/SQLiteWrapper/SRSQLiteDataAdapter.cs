/*
 * Wraps a SQLiteDataAdapter built from a command so that each Fill is timed with a Stopwatch. When
 * a timing logger was supplied, the timing is reported as the command text with elapsed
 * milliseconds and ticks.
 */
using CropRecordsPCL;
using System.Data;
using System.Data.Common;
using System.Data.SQLite;
using System.Diagnostics;

namespace CropRecordsClientDB_Standard.Database.SQLiteWrapper
{
    public class SRSQLiteDataAdapter : ISRSQLiteDataAdapter, IDisposable
    {
        SQLiteDataAdapter _adapter = null;
        private ISRSQLiteTimingLogger _timingLogger;
        private string _cmdText = "";

        public SRSQLiteDataAdapter(SQLiteCommand cmd, ISRSQLiteTimingLogger timingLogger = null)
        {
            _adapter = new SQLiteDataAdapter(cmd);
            // The text is read once here. Later changes to cmd.CommandText do not appear in the
            // log line.
            _cmdText = cmd.CommandText;
            _timingLogger = timingLogger;
        }

        public int Fill(DataTable dataTable)
        {
            Stopwatch stopWatch = Stopwatch.StartNew();
            var result = _adapter.Fill(dataTable);
            stopWatch.Stop();

            // The logger is optional here: null skips logging, while the fill still runs and
            // returns its count.
            if (_timingLogger != null)
            {
                _timingLogger.LogTimingInformation(_cmdText + " completed in", stopWatch.ElapsedMilliseconds,
                    stopWatch.Elapsed.Ticks);
            }

            return result;
        }

        public void Dispose()
        {
            _adapter?.Dispose();
        }
    }
}

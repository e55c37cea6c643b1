/*
 * Keeps an in-memory list of timing lines, adding one per call only while CaptureTiming is true,
 * and joins them with newlines on request. The list is never cleared, so it grows for the life of
 * the instance.
 */
using System.Linq;
using static SkiaSharp.SKImageFilter;

namespace CropRecordsClientDB_Standard.Database.SQLiteWrapper
{
    public class SRSQLiteTimingLogger : ISRSQLiteTimingLogger
    {
        List<string> timingInfo = new List<string>();  //string is msg + ticks
        public bool CaptureTiming { get; set; }

        public void SaveTimingInformation(string filePath)
        {
        }

        public void LogTimingInformation(string msg, long elapsedMilliseconds, long elapsedTicks)
        {
            if (!CaptureTiming)
            {
                return;
            }

            // For example, msg "SELECT 1 completed in", 3 ms and 30000 ticks gives "SELECT 1
            // completed in 3ms 30000ticks".
            var text = $"{msg} {elapsedMilliseconds}ms {elapsedTicks}ticks";
            timingInfo.Add(text);
        }

        public string GetText()
        {
            // Combine all items into a single string with newlines separating each item
            return string.Join(Environment.NewLine, timingInfo);
        }

    }
}

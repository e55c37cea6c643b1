/*
 * Measures time in tic/toc style and adds a few date helpers. Tic must be called before Toc or
 * TocTS, because it creates the stopwatch they stop. Each Tic starts a fresh stopwatch.
 */
using System;
using System.Diagnostics;

namespace CropRecordsPCL.Helper
{

    public class Time
    {
        private Stopwatch stopWatch;
        public void Tic()
        {
            stopWatch = new Stopwatch();
            stopWatch.Start();
        }
        /// <summary>
        /// Returns the elapsed total in milliseconds whichever branch runs.
        /// </summary>
        public double Toc()
        {
            stopWatch.Stop();
            TimeSpan ts = stopWatch.Elapsed;
            if (ts.Seconds >= 1)
            {
                string elapsedTime = String.Format("{0:00}:{1:00}:{2:00}.{3:00}",
        ts.Hours, ts.Minutes, ts.Seconds,
        ts.Milliseconds);
                return (ts.TotalMilliseconds);
            }
            else
            {
                return (ts.TotalMilliseconds);
            }
            
        }

        public TimeSpan TocTS()
        {
            stopWatch.Stop();
            return stopWatch.Elapsed;
        }

        /// <summary>
        /// Spans of one second or more in total are shown as hours, minutes, seconds and milliseconds;
        /// shorter spans show only milliseconds.
        /// </summary>
        public string HumanReadableTime(TimeSpan ts)
        {
            // Example: 61.234 s gives "00:01:01.234" and 0.25 s gives "250 milliseconds". Hours
            // exclude whole days, so 25 hours shows as "01".
            if (ts.TotalSeconds >= 1)
            {
                string elapsedTime = String.Format("{0:00}:{1:00}:{2:00}.{3:00}",
        ts.Hours, ts.Minutes, ts.Seconds,
        ts.Milliseconds);
                return elapsedTime;
            }
            else
            {
                return (ts.Milliseconds.ToString() + " milliseconds");
            }

        }

        /// <summary>
        /// Compares against local DateTime.Now. It is true at or after midnight of the given day,
        /// and an invalid date makes the DateTime constructor throw.
        /// </summary>
        public static bool pastThisTime(int year, int month, int day)
        {
            return pastThisTime(year, month, day, 0, 0, 0);
        }

        public static bool pastThisTime(int year, int month, int day, int hour, int min, int sec)
        {
            DateTime now = DateTime.Now;
            DateTime answerdate = new DateTime(year, month, day, hour, min, sec);
            int result = DateTime.Compare(now, answerdate);
            return (result >= 0);
        }

        /// <summary>
        /// Compares calendar day only, ignoring time of day and Kind.
        /// </summary>
        public static bool AreTheseTwoDTsIdenticalToTheYMD(DateTime dt1, DateTime dt2)
        {
            if (dt1.Year == dt2.Year && dt1.Month == dt2.Month && dt1.Day == dt2.Day)
            {
                return true;
            }
            else
            {
                return false;
            }
        }
    }
}

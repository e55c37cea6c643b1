/*
 * Extension and static helpers for DateTime, covering week, day and year boundaries, fixed-layout
 * text for file names and queries, and parsers for three fixed-position string layouts. The
 * parsers read digits at set offsets with int.TryParse and stop at the first failure. On failure
 * they throw with a TimeStamped message, and on success they label the result Utc.
 */
using System;

namespace CropRecordsPCL.Helper
{
    public static class Date
    {
		public static DateTime StartOfWeek(this DateTime dt, DayOfWeek startOfWeek)
        {
			// Counts the days back to the chosen start day, kept in the range 0 to 6. A Wednesday
			// with Monday as the start gives (7+2)%7 = 2, and a Sunday gives (7-1)%7 = 6. Date
			// then drops the time.
			int diff = (7 + (dt.DayOfWeek - startOfWeek)) % 7;
			return dt.AddDays(-1 * diff).Date;
		}

		//Postgres expects
		//      yyyy-MM-dd HH:mm:ss.fff
        public static string ToPostgresDate(this DateTime dt)
		{
			// Formats the value as it stands and appends a literal z, with no time-zone
			// conversion.
			return dt.ToString("yyyy-MM-dd HH:mm:ss.fff") + "z";
		}

        //
        // Summary:
        //  DateTime as a string
        //  Informal for saving to file, etc as in CropRecords
        // yyyyMMdd_HHMMSS
        public static string YYYYMMDD_HHMMSS()
        {
            var dt = DateTime.Now;
            return dt.ToString("yyyyMMdd") + "_" + dt.ToString("HHmmss");
        }

        public static string YYYYMMDD_HHMMSS(this DateTime dt)
        {
            return dt.ToString("yyyyMMdd") + "_" + dt.ToString("HHmmss");
        }

        // MM/dd/yyyy HH:mm:ss
        public static string MMDDYYY_space_HH_colon_MM_colon_SS(this DateTime dt)
        {
            return dt.ToString("MM/dd/yyyy") + " " + dt.ToString("HH:mm:ss");
        }

        // https://scihub.copernicus.eu/userguide/FullTextSearch#date-and-hour
        public static string Sentinel2DT(this DateTime dt)
        {
            // T and Z are copied literally into the text, and the value is not converted to UTC.
            return dt.ToString("yyyy-MM-ddTHH:mm:ss.fffZ");
        }

        //
        // Summary:
        // 20160607_144618 
        // or
        // 20071210_131335
        //
        // produced by DateTime.Now.YYYYMMDD_HHMMSS()
        //
        // CropRecords Informal used for file names and stuff
        public static DateTime ParseYYYYMMDD_HHMMSSString(string dtString)
        {
            int year = int.MinValue;
            int month = int.MinValue;
            int day = int.MinValue;
            int hour = int.MinValue;
            int minute = int.MinValue;
            int second = int.MinValue;
            
            // The offsets skip the separator at index 8, so 20071210_131335 gives 2007-12-10
            // 13:13:35. A string too short for an offset makes Substring throw.
            if (
            int.TryParse(dtString.Substring(0, 4), out year)
            && int.TryParse(dtString.Substring(4, 2), out month)
            && int.TryParse(dtString.Substring(6, 2), out day)
            && int.TryParse(dtString.Substring(9, 2), out hour)
            && int.TryParse(dtString.Substring(11, 2), out minute)
            && int.TryParse(dtString.Substring(13, 2), out second)
            )
            {
                // The parsed clock time is labelled Utc without being shifted.
                return DateTime.SpecifyKind(new DateTime(year, month, day, hour, minute, second), DateTimeKind.Utc);
            }
            else
            {
                throw new Exception(TimeStamped.StringMessage(System.Reflection.MethodInfo.GetCurrentMethod().DeclaringType.FullName + "." + System.Reflection.MethodInfo.GetCurrentMethod().Name + ": Couldn't parse the date time passed string OK. Passed dt string of " + dtString));
            }

        }

        public static DateTime ParseYYYYMMDD_HHMMSSDotSSSzString(string dtString)
		{
			// 2020-08-31T01:15:07.000Z
			int year = int.MinValue;
			int month = int.MinValue;
			int day = int.MinValue;
			int hour = int.MinValue;
			int minute = int.MinValue;
			int second = int.MinValue;
			// Reads at ISO-style positions, skipping the separators; fractional seconds and the
			// trailing Z are ignored.
			if (
			int.TryParse(dtString.Substring(0, 4), out year)
			&& int.TryParse(dtString.Substring(5, 2), out month)
			&& int.TryParse(dtString.Substring(8, 2), out day)
			&& int.TryParse(dtString.Substring(11, 2), out hour)
			&& int.TryParse(dtString.Substring(14, 2), out minute)
			&& int.TryParse(dtString.Substring(17, 2), out second)
			)
			{
				return DateTime.SpecifyKind(new DateTime(year, month, day, hour, minute, second), DateTimeKind.Utc);
			}
			else
			{
				throw new Exception(TimeStamped.StringMessage(System.Reflection.MethodInfo.GetCurrentMethod().DeclaringType.FullName + "." + System.Reflection.MethodInfo.GetCurrentMethod().Name + ": Couldn't parse the date time passed string OK. Passed dt string of " + dtString));
			}

		}

		public static DateTime FromPostgresDateToUTCDateTime(this String dtString)
        {
            // in the form of "2016-06-29 14:08:04-05" using NPqSL plugin for Postgres
            int year = int.MinValue;
            int month = int.MinValue;
            int day = int.MinValue;
            int hour = int.MinValue;
            int minute = int.MinValue;
            int second = int.MinValue;
            int tzHours = int.MinValue;
            // In the example, the three characters at index 19 parse as -5, so the offset is +5
            // hours and the result is 19:08:04 UTC. Only whole-hour offsets are read.
            if (
                int.TryParse(dtString.Substring(0, 4), out year)
                && int.TryParse(dtString.Substring(5, 2), out month)
                && int.TryParse(dtString.Substring(8, 2), out day)
                && int.TryParse(dtString.Substring(11, 2), out hour)
                && int.TryParse(dtString.Substring(14, 2), out minute)
                && int.TryParse(dtString.Substring(17, 2), out second)
                && int.TryParse(dtString.Substring(19, 3), out tzHours)
                )
            {
                DateTime unadjusted = new DateTime(year, month, day, hour, minute, second);
                TimeSpan offset = new TimeSpan(-1 * tzHours, 0, 0);
                return DateTime.SpecifyKind(unadjusted.Add(offset), DateTimeKind.Utc);

            }
            else
            {
                throw new Exception(TimeStamped.StringMessage(System.Reflection.MethodInfo.GetCurrentMethod().DeclaringType.FullName + "." + System.Reflection.MethodInfo.GetCurrentMethod().Name + ": Couldn't parse the date time passed from PostgreSQL OK. Passed dt string of " + dtString));
            }
        }

        public static DateTime GetStartOfYear(int year)
        {
            return new DateTime(year, 1, 1, 0, 0, 0, DateTimeKind.Unspecified);
        }

        public static DateTime GetEndOfYear(int year)
        {
            // One tick before the next January 1 is Dec 31 23:59:59.9999999.
            DateTime endOfYear = new DateTime(year + 1, 1, 1, 0, 0, 0, DateTimeKind.Unspecified);
            endOfYear = endOfYear.AddTicks(-1);
            return endOfYear;
        }

        public static DateTime StartOfDayLocal(this DateTime dateTime)
        {
            // Copies the calendar fields as they stand and labels them Local, whatever the input's
            // kind.
            return new DateTime(dateTime.Year, dateTime.Month, dateTime.Day, 0, 0, 0, DateTimeKind.Local);
        }

        public static DateTime EndOfDayLocal(this DateTime dateTime)
        {
            // Ends at 23:59:59 with no fractional part.
            return new DateTime(dateTime.Year, dateTime.Month, dateTime.Day, 23, 59, 59, DateTimeKind.Local);
        }

        public static DateTime StartOfDayUTC(this DateTime dateTime)
        {
            // Converts the local midnight of the input's calendar date to UTC. Five hours behind
            // UTC, June 7 gives June 7 05:00 UTC.
            return dateTime.StartOfDayLocal().ToUniversalTime();
        }

        public static DateTime EndOfDayUTC(this DateTime dateTime)
        {
            return dateTime.EndOfDayLocal().ToUniversalTime();
        }

        public static DateTime TicksToDT(this long ticks)
        {
            // The resulting Kind is Unspecified.
            return (new DateTime(ticks));
        }

        public static DateOnly ToDateOnly(this DateTime dateTime)
        {
            return DateOnly.FromDateTime(dateTime);
        }

        public static string ToEmptiableString(this DateTime target, string format = "MMM d, yyyy")
        {
            // Ticks are never negative, so this matches only DateTime.MinValue and gives an empty
            // string for an unset date.
            return (target.Ticks <= 0) 
                ? string.Empty 
                : target.ToString(format);
        }
    }
}

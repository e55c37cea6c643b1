/*
 * Finds the time zone for a latitude and longitude with GeoTimeZone's TimeZoneLookup and converts
 * times between that zone and UTC. The coordinate overloads repeat the lookup on every call.
 * Callers that convert many times can resolve the TimeZoneInfo once and use the TimeZoneInfo
 * overloads.
 */
using TimeZoneConverter;
using GeoTimeZone;
using System;

namespace CropRecordsPCL.Helper
{
    public class TimeZone_Helper
    {
        public static TimeZoneInfo GetTimeZoneInfo(double lat, double lon)
        {
            string IANATimeZoneString = TimeZoneLookup.GetTimeZone(lat, lon).Result;
            TimeZoneInfo TimeZoneInfo;

            // On Windows, the IANA name is mapped to a Windows zone id through TZConvert before
            // the lookup. On other systems, the IANA id is used directly.
            if (OperatingSystem.IsWindows())
            {
                TimeZoneInfo = System.TimeZoneInfo.FindSystemTimeZoneById(TZConvert.IanaToWindows(IANATimeZoneString));
            }
            else
            {
                TimeZoneInfo = System.TimeZoneInfo.FindSystemTimeZoneById(IANATimeZoneString);
            }

            return TimeZoneInfo;
        }

        public static DateTime GetUTCTime(DateTime localDateTime, double lat, double lon)
        {
            TimeZoneInfo ConvertTimeZoneInfo = GetTimeZoneInfo(lat, lon);
            return GetUTCTime(localDateTime, ConvertTimeZoneInfo);
        }

        /// <summary>
        /// ConvertTimeToUtc throws when localDateTime's Kind contradicts timeZoneInfo, for example
        /// Utc with a non-UTC zone, so Unspecified is the usual Kind.
        /// </summary>
        public static DateTime GetUTCTime(DateTime localDateTime, TimeZoneInfo timeZoneInfo)
        {
            return TimeZoneInfo.ConvertTimeToUtc(localDateTime, timeZoneInfo);
        }

        public static DateTime GetLocalTime(DateTime localDateTime, double lat, double lon)
        {
            TimeZoneInfo ConvertTimeZoneInfo = GetTimeZoneInfo(lat, lon);
            return GetLocalTime(localDateTime, ConvertTimeZoneInfo);
        }
        /// <summary>
        /// Whatever the parameter name says, the input is treated as UTC. Its fields down to the
        /// millisecond are copied into a Utc-kind DateTime, dropping the original Kind, before
        /// converting into the zone.
        /// </summary>
        public static DateTime GetLocalTime(DateTime localDateTime, TimeZoneInfo timeZoneInfo)
        {
            return TimeZoneInfo.ConvertTimeFromUtc(new DateTime(localDateTime.Year, localDateTime.Month,
                localDateTime.Day, localDateTime.Hour, localDateTime.Minute,
                localDateTime.Second, localDateTime.Millisecond, DateTimeKind.Utc), timeZoneInfo);
        }
    }
}

/*
 * Converts times between a farm's local zone and UTC, and reads the farm's UTM zone number,
 * hemisphere and area unit. Both time conversions return the input untouched for DateTime.MinValue
 * or a null farm, then map the farm's TimeZone text to a system zone id. On any lookup or
 * conversion exception they log through NLog and return the input unconverted.
 */
using System;

using Microsoft.Extensions.Configuration;
using Microsoft.Extensions.DependencyInjection;

using NLog;

namespace CropRecordsPCL.Models
{
    /// <summary>
    /// Extension methods for <see cref="IFarm"/>.
    /// </summary>
    public static class IFarm_Manager
    {

        public static DateTime FarmLocalTimeToUtc(this DateTime dateTime, IFarm farm)
        {
            var dateTimeUtc = dateTime;
            // A MinValue date or a missing farm is returned as is, so no zone lookup happens.
            if (!(dateTime != DateTime.MinValue) || farm == null)
            {
                return dateTimeUtc;
            }
            var timeZone = farm.TimeZone;
            // Only "Saskatchewan" and empty text are mapped here; any other text is looked up as
            // given, and an unknown id ends in the catch with the time unconverted.
            if (timeZone == "Saskatchewan" || timeZone == "")
            {
                timeZone = "Canada Central Standard Time";
            }
            try
            {
                var farmTimeZone = TimeZoneInfo.FindSystemTimeZoneById(timeZone);
                // ConvertTimeToUtc treats dateTime as farm-local; a Kind of Local or Utc that does
                // not match the farm zone throws ArgumentException and is caught below.
                dateTimeUtc = TimeZoneInfo.ConvertTimeToUtc(dateTime, farmTimeZone);
            }
            catch (Exception e)
            {
                LogManager.GetCurrentClassLogger().Error(e.ToString);
            }
            return dateTimeUtc;
        }
        public static DateTime ToFarmLocalTime(this DateTime dateTime, IFarm farm)
        {
            var farmLocalDateTime = dateTime;
            if (!(dateTime != DateTime.MinValue) || farm == null)
            {
                return farmLocalDateTime;
            }
            var timeZone = farm.TimeZone;
            // Besides the short forms, three display-style labels are reduced to their ids, such
            // as "Mountain Standard Time((UTC-07:00) Mountain Time (US & Canada))" to "Mountain
            // Standard Time".
            switch (timeZone)
            {
                case "Saskatchewan":
                case "":
                    timeZone = "Canada Central Standard Time";
                    break;
                case "Canada Central Standard Time((UTC-06:00) Saskatchewan)":
                    timeZone = "Canada Central Standard Time";
                    break;
                case "Central Standard Time((UTC-06:00) Central Time (US & Canada))":
                    timeZone = "Central Standard Time";
                    break;
                case "Mountain Standard Time((UTC-07:00) Mountain Time (US & Canada))":
                    timeZone = "Mountain Standard Time";
                    break;
            }
            try
            {
                var farmTimeZone = TimeZoneInfo.FindSystemTimeZoneById(timeZone);
                // ConvertTime picks the source zone from dateTime.Kind and treats Unspecified as
                // machine-local, so a UTC input converts from UTC only when its Kind is Utc.
                farmLocalDateTime = TimeZoneInfo.ConvertTime(dateTime, farmTimeZone);
            }
            catch (Exception e)
            {
                LogManager.GetCurrentClassLogger().Error(e.ToString);
            }
            return farmLocalDateTime;
        }
        /// <summary>
        /// Strips "utm", "zone" and any "s"/"S" or "n"/"N" before parsing, e.g. "UTM Zone 13S" gives 13.
        /// Unparseable text gives 0; a null farm or zone throws.
        /// </summary>
        public static int UtmZoneInt(this IFarm farm)
        {
            var utmZoneInt = 0;
            int.TryParse(
                farm.UTMZone.Replace("utm", "", StringComparison.OrdinalIgnoreCase)
                    .Replace("zone", "", StringComparison.OrdinalIgnoreCase).Replace("S", "", StringComparison.OrdinalIgnoreCase).Replace("N", "", StringComparison.OrdinalIgnoreCase).Trim(),
                out utmZoneInt);
            return utmZoneInt;
        }
        /// <summary>
        /// A null farm is treated as an empty zone, which yields "N".
        /// </summary>
        public static string GetUTMZoneNS(this IFarm farm)
        {
            var utmZone = string.Empty;
            if (farm != null)
            {
                utmZone = farm.UTMZone;
            }
            return GetUTMZoneNS(utmZone);
        }
        public static string GetUTMZoneNS(string utmZone)
        {
            var utm = "N";
            // Any 's', in either case, means south: "13S" gives "S", while "13N", "UTM Zone 13"
            // and blank or null input give "N".
            if (!string.IsNullOrWhiteSpace(utmZone) && utmZone.ToLowerInvariant().IndexOf("s") >= 0)
            {
                utm = "S";
            }
            return utm;
        }
        /// <summary>
        /// Parsing of AcresUnit is left to AreaUOM.LoadFromString; a null farm throws
        /// NullReferenceException.
        /// </summary>
        public static  AreaUOM AreaUnitOfMeasure(this IFarm farm)
        {
            return AreaUOM.LoadFromString(farm.AcresUnit);
        }
    }
}

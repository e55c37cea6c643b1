using CoordinateSharp;
using System.Collections.Generic;
using System.Linq;
using NodaTime;
using GeoTimeZone;

namespace CropRecordsPCL.WaterModel
{
	/// <summary>
	/// Class for loading field time zones.
	/// </summary>
	public class FieldTimeZonesLoader
	{
		/// <summary>
		/// Filled on the first lookup and reused by every later call.
		/// </summary>
		private static List<FieldTZ>? _fieldTimeZones;

		/// <summary>
		/// Gets the FieldTZ object that corresponds to the given region.  If the time zone table is not read before this function is called,
		/// this will read it automatically.
		/// </summary>
		/// <param name="region">One of: Eastern, Central, Rocky, Pacific, Greenwch, Germany, Cairo, Bangkok, INVALID</param>
		/// <returns>FieldTZ object representing the field time zone.</returns>
		public static FieldTZ GetFieldTZFromRegion(string region)
		{
			if (_fieldTimeZones == null)
			{
				_fieldTimeZones = LoadFieldTimeZones();
			}

			// The match is exact and case-sensitive, so "eastern" or any unknown region returns
			// null.
			return _fieldTimeZones.FirstOrDefault(t => t.region == region);

		}

		/// <summary>
		/// Retrieves the center longitude of the time zone that contains a coordinate.
		/// </summary>
		/// <param name="coordinate">The coordinate to check.</param>
		/// <returns>The center longitude of the time zone.</returns>
		public static double GetCenterOfCoordinateTimeZone(CoordinateSharp.Coordinate coordinate)
		{
			// TimeZoneLookup resolves the coordinate to an IANA zone id such as "America/Chicago",
			// which is then mapped to a longitude.
			return GetCentralLongitude(TimeZoneLookup.GetTimeZone((double)coordinate.Latitude.ToDouble()!, (double)coordinate.Longitude.ToDouble()!).Result);
		}

		/// <summary>
		/// Retrieves the center longitude line given a time zone.
		/// </summary>
		/// <param name="timeZoneId">The ID of the time zone (e.g., "America/New_York").</param>
		/// <returns>The central longitude of the time zone.</returns>
		private static double GetCentralLongitude(string timeZoneId)
		{
			// Dictionary mapping common time zone IDs to their central longitudes
			Dictionary<string, double> timeZoneToLongitude = new()
			{
				{ "America/New_York", 75.0 },
				{ "America/Chicago", 90.0 },
				{ "America/Denver", 105.0 },
				{ "America/Los_Angeles", 120.0 },
				{ "Europe/London", 0.0 },
				{ "Europe/Paris", 345.0 }, // Approximate center
								 { "Asia/Bangkok", 255 }
			};

			// Try to retrieve the longitude from the dictionary
			if (timeZoneToLongitude.TryGetValue(timeZoneId, out double longitude))
			{
				// Longitudes here are degrees west of Greenwich on a 0 to 360 scale, matching
				// ConvertToWestLongitude.
				return longitude;
			}

			// If the time zone ID is not in the dictionary, attempt to calculate it using NodaTime
			var dateTimeZone = DateTimeZoneProviders.Tzdb[timeZoneId];
			// The offset is taken at the current instant, so in zones with daylight saving this
			// result changes with the season the code runs in, not with the date of the weather.
			var now = SystemClock.Instance.GetCurrentInstant();
			var offset = dateTimeZone.GetUtcOffset(now);
			var offsetHours = offset.ToTimeSpan().TotalHours;

			// Calculate central longitude
			double centralLongitude = (360 - (offsetHours * 15)) % 360; // Simplified calculation

			return centralLongitude;
		}

		/// <summary>
		/// Loads the field time zones and sets them up for use.
		/// </summary>
		/// <returns>A collection of FieldTZ</returns>
		private static List<FieldTZ> LoadFieldTimeZones()
		{
			var fieldTimeZones = new List<FieldTZ>();


			// A NaN longitude carries through any arithmetic, so a field left as INVALID produces
			// NaN results instead of a plausible number.
			var invalidTz = new FieldTZ("INVALID", double.NaN);
			var utcEst = new FieldTZ("Eastern", 75.0);
			var utcCst = new FieldTZ("Central", 90.0);
			var utcMst = new FieldTZ("Rocky", 105.0);
			var utcPst = new FieldTZ("Pacific", 120.0);
			var gmt = new FieldTZ("Greenwch", 0);

			// Eastern longitudes are written as degrees west, for example 15 degrees east becomes
			// 345.
			var ber = new FieldTZ("Germany", 345);
			var egy = new FieldTZ("Cairo", 330);
			var tha = new FieldTZ("Bangkok", 255);

			fieldTimeZones.Add(invalidTz);
			fieldTimeZones.Add(utcEst);
			fieldTimeZones.Add(utcCst);
			fieldTimeZones.Add(utcMst);
			fieldTimeZones.Add(utcPst);
			fieldTimeZones.Add(gmt);
			fieldTimeZones.Add(ber);
			fieldTimeZones.Add(egy);
			fieldTimeZones.Add(tha);

			return fieldTimeZones;

		}

	}

	/// <summary>
	/// Data class to contain the field time zone.
	/// </summary>
	public class FieldTZ
	{
		public string region = string.Empty;
		/// <summary>
		/// Holds the second constructor argument, which in the table is a central longitude in
		/// degrees west.
		/// </summary>
		public double latitude = double.NaN;

		public FieldTZ(string Region, double Latitude)
		{
			region = Region;
			latitude = Latitude;
		}

	}
}

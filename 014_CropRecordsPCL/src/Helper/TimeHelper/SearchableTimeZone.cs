/*
 * Wraps each system time zone with a readable display string and a lowercase copy of it for
 * case-insensitive search, built once into a frozen lookup keyed by time zone Id.
 */
using System;
using System.Collections.Frozen;
using System.Linq;


namespace CropRecordsPCL.Helper.TimeHelper
{
	/// <summary>
	/// Timezone Id + DisplayString and searchable display string are added, to be used with searchable combobox
	/// </summary>
	public class SearchableTimeZone
	{
		public SearchableTimeZone(TimeZoneInfo tz)
		{
			DisplayString = GetDisplayString(tz);
			// Lowercased once here so searches can compare against lowercase text directly.
			DisplayStringLower = GetDisplayString(tz).ToLower();
			TimeZone = tz;
		}

		public string DisplayString { get; }
		public string DisplayStringLower { get; }
		public TimeZoneInfo TimeZone { get; }

		private static string GetDisplayString(TimeZoneInfo tz)
		{
			// Underscores become spaces and slashes become " - ", so "America/Swift_Current" would
			// read "America - Swift Current".
			var displayString = tz.DisplayName.Replace("_", " ").Replace("/", " - ");
			if (tz.DisplayName.Contains("Regina"))
			{
				displayString += " (Saskatchewan CST)";
			}
			else if (tz.DisplayName.Contains("Winnipeg"))
			{
				displayString += " (Manitoba CST)";
			}
			else if (tz.DisplayName.Contains("Edmonton"))
			{
				displayString += " (Alberta MST)";
			}

			return displayString;
		}

		/// <summary>
		/// Built when the class is first used; ToDictionary would throw if two system zones shared
		/// an Id.
		/// </summary>
		public static readonly FrozenDictionary<string, SearchableTimeZone> LookUp =
			TimeZoneInfo.GetSystemTimeZones().ToDictionary(x => x.Id, x => new SearchableTimeZone(x)).ToFrozenDictionary();
	}
}

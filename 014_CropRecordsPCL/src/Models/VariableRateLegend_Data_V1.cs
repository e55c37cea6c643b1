/*
 * Describes a variable rate map legend: a name, a zone count and optional colors and names for
 * each zone, stored as opt-in JSON. Load turns a stored string, either a bare built-in legend name
 * or a JSON object, into an instance, and ToString writes it back as JSON. For built-in names the
 * getters ignore the stored arrays and use fixed palettes, one-based zone numbers and fixed
 * counts. Any other name reads the arrays. SetZoneColor and SetZoneName grow the arrays as needed
 * and rename Standard and Imagery legends to Custom, so later reads use the edited arrays.
 */
using System;
using System.ComponentModel;
using System.Globalization;
using System.Linq;
using CropRecordsPCL.Helper;
using CropRecordsPCL.ElnoRex;
using CropRecordsPCL.SwatMaps;
using CropRecordsPCL.TalreVans;
using Newtonsoft.Json;

namespace CropRecordsPCL.Models
{
	[JsonObject(MemberSerialization.OptIn)]
	public class VariableRateLegend_Data_V1
	{
		/// <summary>
		/// Every new instance starts as the standard ten-zone legend, including one Newtonsoft
		/// builds before it fills properties from JSON. A JSON object without LegendName therefore
		/// keeps that name.
		/// </summary>
		public VariableRateLegend_Data_V1()
		{
			LegendName = "Standard 10 Zone";
			NumberOfZones = 10;
		}

		[JsonProperty]
		public string LegendName { get; set; }


		/// <summary>
		/// DefaultValueHandling.Include writes NumberOfZones even when it equals the declared
		/// default of 10, so the count is always present in the JSON.
		/// </summary>
		[DefaultValue(10)]
		[JsonProperty(DefaultValueHandling = DefaultValueHandling.Include)]
		public int NumberOfZones { get; set; }

		/// <summary>
		/// Starts as an empty array, not null, so the Length checks in the getters work on a fresh
		/// instance.
		/// </summary>
		private string[] zoneColors = { };

		[JsonProperty]
		public string[] ZoneColors
		{
			get => zoneColors;
			set => zoneColors = value;
		}

		//This gets called by the JSON serializer
		public bool ShouldSerializeZoneColors()
		{
			// Newtonsoft pairs this method with ZoneColors by its name, and returning false for an
			// empty array leaves ZoneColors out of the output.
			return zoneColors.Length > 0;
		}

		private string[] zoneNames = { };

		[JsonProperty]
		public string[] ZoneNames
		{
			get => zoneNames;
			set => zoneNames = value;
		}

		/// <summary>
		/// Follows the same rule as ZoneColors: an empty name array is left out of the JSON.
		/// </summary>
		public bool ShouldSerializeZoneNames()
		{
			return zoneNames.Length > 0;
		}

		/// <summary>
		/// Only sets the stored count; GetNumberOfZones still returns the fixed count for the
		/// built-in Standard and Imagery names.
		/// </summary>
		public void SetNumberOfZones(int numZones)
		{
			NumberOfZones = numZones;
		}

		/// <summary>
		/// Built-in names return a fixed count, ignoring NumberOfZones. "ElnoRex 10 Zone" is not
		/// listed, so it falls through to NumberOfZones.
		/// </summary>
		public int GetNumberOfZones()
		{
			if (LegendName == "Standard 10 Zone")
				return 10;
			if (LegendName == "Standard 9 Zone")
				return 9;
			if (LegendName == "Standard 8 Zone")
				return 8;
			if (LegendName == "Standard 7 Zone")
				return 7;
			if (LegendName == "Standard 6 Zone")
				return 6;
			if (LegendName == "Standard 5 Zone")
				return 5;
			if (LegendName == "Standard 4 Zone")
				return 4;
			if (LegendName == "Standard 3 Zone")
				return 3;
			if (LegendName == "Standard 2 Zone")
				return 2;
			if (LegendName == "Standard 1 Zone")
				return 1;
			if (LegendName == "Imagery 10 Zone")
				return 10;

			// For example, a JSON legend named Custom with NumberOfZones 6 returns 6, however many
			// colors are stored.
			return NumberOfZones;
		}


		/// <summary>
		/// Resolves a zero-based zone index to a color string. Built-in names use their fixed
		/// palettes, and other names read ZoneColors, using white for a missing or empty entry.
		/// </summary>
		public string GetZoneColor(int zone)
		{
			if (LegendName == "Standard 10 Zone")
				return GetStandardZoneColor(10, zone);
			if (LegendName == "Standard 9 Zone")
				return GetStandardZoneColor(9, zone);
			if (LegendName == "Standard 8 Zone")
				return GetStandardZoneColor(8, zone);
			if (LegendName == "Standard 7 Zone")
				return GetStandardZoneColor(7, zone);
			if (LegendName == "Standard 6 Zone")
				return GetStandardZoneColor(6, zone);
			if (LegendName == "Standard 5 Zone")
				return GetStandardZoneColor(5, zone);
			if (LegendName == "Standard 4 Zone")
				return GetStandardZoneColor(4, zone);
			if (LegendName == "Standard 3 Zone")
				return GetStandardZoneColor(3, zone);
			if (LegendName == "Standard 2 Zone")
				return GetStandardZoneColor(2, zone);
			if (LegendName == "Standard 1 Zone")
				return GetStandardZoneColor(1, zone);
			if (LegendName == "Imagery 10 Zone")
				return GetImageryZoneColor(10, zone);
			if (LegendName == "ElnoRex 10 Zone")
				return GetElnoRexZoneColor(10, zone);

			// The bound check rejects indexes past the end, and the clamp below maps negative
			// zones to 0. For example, with three stored colors, zone 3 gives white and zone -2
			// gives the first color.
			if (zoneColors.Length > 0 && zone <= zoneColors.Length - 1)
			{
				int zoneindex = IntHelper.Clamp(zone, 0, zoneColors.Length - 1);
				string zoneColor = zoneColors[zoneindex];
				// Empty strings come from the padding SetZoneColor adds when it grows the array,
				// so a skipped zone shows as white.
				if (zoneColor == "")
				{
					return "#FFFFFF";
				}

				return zoneColor;
			}

			return "#FFFFFF";
		}


		/// <summary>
		/// Editing any zone turns a Standard or Imagery legend into "Custom". A ElnoRex legend
		/// keeps its name, so the edits stay hidden behind its fixed palette.
		/// </summary>
		private void EnsureNameIsCustom()
		{
			if (LegendName.StartsWith("Standard") || LegendName.StartsWith("Imagery"))
				LegendName = "Custom";
		}

		/// <summary>
		/// Zone is a zero-based index. The rename comes first, so a Standard legend becomes Custom
		/// and later GetZoneColor calls read this array instead of the palette.
		/// </summary>
		public void SetZoneColor(int zone, string color)
		{
			EnsureNameIsCustom();

			// Grows the array to fit the zone and fills the new slots with empty strings. For
			// example, length 2 and zone 4 give five entries: slots 2 and 3 are empty and slot 4
			// holds the color.
			if (zoneColors.Length < zone + 1)
			{
				Array.Resize(ref zoneColors, zone + 1);
				for (int i = 0; i < zoneColors.Length; i++)
				{
					if (zoneColors[i] == null)
					{
						zoneColors[i] = "";
					}
				}
			}

			zoneColors[zone] = color;
		}


		/// <summary>
		/// Built-in names number zones from one and ignore ZoneNames; for example, zone 0 of
		/// Standard 5 Zone shows as "1".
		/// </summary>
		public string GetZoneName(int zone)
		{
			if (LegendName == "Standard 10 Zone")
				return (zone + 1).ToString(CultureInfo.InvariantCulture);
			if (LegendName == "Standard 9 Zone")
				return (zone + 1).ToString(CultureInfo.InvariantCulture);
			if (LegendName == "Standard 8 Zone")
				return (zone + 1).ToString(CultureInfo.InvariantCulture);
			if (LegendName == "Standard 7 Zone")
				return (zone + 1).ToString(CultureInfo.InvariantCulture);
			if (LegendName == "Standard 6 Zone")
				return (zone + 1).ToString(CultureInfo.InvariantCulture);
			if (LegendName == "Standard 5 Zone")
				return (zone + 1).ToString(CultureInfo.InvariantCulture);
			if (LegendName == "Standard 4 Zone")
				return (zone + 1).ToString(CultureInfo.InvariantCulture);
			if (LegendName == "Standard 3 Zone")
				return (zone + 1).ToString(CultureInfo.InvariantCulture);
			if (LegendName == "Standard 2 Zone")
				return (zone + 1).ToString(CultureInfo.InvariantCulture);
			if (LegendName == "Standard 1 Zone")
				return (zone + 1).ToString(CultureInfo.InvariantCulture);
			if (LegendName == "Imagery 10 Zone")
				return (zone + 1).ToString(CultureInfo.InvariantCulture);

			// Custom names fall back to the one-based number, e.g. zone 2 becomes "3". A "ElnoRex
			// 10 Zone" legend also takes this path.
			if (zone >= 0 && zone <= zoneNames.Length - 1)
			{
				return zoneNames[zone];
			}
			return (zone + 1).ToString(CultureInfo.InvariantCulture);
		}

		/// <summary>
		/// Works like SetZoneColor: it renames built-in Standard and Imagery legends to Custom,
		/// then pads ZoneNames with empty strings up to the zone. GetZoneName returns a padded slot
		/// as "", not as a number.
		/// </summary>
		public void SetZoneName(int zone, string zonename)
		{
			EnsureNameIsCustom();

			if (zoneNames.Length < zone + 1)
			{
				Array.Resize(ref zoneNames, zone + 1);
				for (int i = 0; i < zoneNames.Length; i++)
				{
					if (zoneNames[i] == null)
					{
						zoneNames[i] = "";
					}
				}
			}

			zoneNames[zone] = zonename;
		}

		/// <summary>
		/// Picks the palette for the given zone count, then indexes it. A count of 10, or any count
		/// not listed, reads the shared ten-zone list.
		/// </summary>
		private string GetStandardZoneColor(int numzones, int zone)
		{
			string[] zonecolors = {};
			switch (numzones)
			{
				case 1:
				{
					zonecolors = new[] { "#EC3400" };
					break;
				}
				case 2:
				{
					zonecolors = new[] { "#EC3400", "#B0E300" };
					break;
				}
				case 3:
				{
					zonecolors = new[] { "#EC3400", "#FCE000", "#B0E300" };
					break;
				}
				case 4:
				{
					zonecolors = new[] { "#EC3400", "#F9C200", "#B0E300", "#239C00" };
					break;
				}
				case 5:
				{
					zonecolors = new[] { "#EC3400", "#F7A400", "#FFFF00", "#6EC700", "#239C00" };
					break;
				}
				case 6:
				{
					zonecolors = new[] { "#EC3400", "#F48700", "#FCE000", "#B0E300", "#52B800", "#108E00" };
					break;
				}
				case 7:
				{
					zonecolors = new[] { "#EC3400", "#F16B00", "#F9C200", "#FFFF00", "#8ED500", "#39AA00", "#008000" };
					break;
				}
				case 8:
				{
					zonecolors = new[] { "#EC3400", "#F16B00", "#F9C200", "#FFFF00", "#B0E300", "#6EC700", "#239C00", "#008000" };
					break;
				}
				case 9:
				{
					zonecolors = new[]
					{ "#EC3400", "#F16B00", "#F7A400", "#FCE000", "#FFFF00", "#8ED500", "#52B800", "#239C00", "#008000" };
					break;
				}
				case 10:
				default:
				{
					zonecolors = TalreVanColors.Standard10ZoneColors().ToArray();
					break;
				}
			}

			// The clamp caps the index at 9, and the length check covers the smaller palettes. For
			// example, a 3-zone palette with zone 5 gives white, and zone 12 becomes index 9.
			int index = IntHelper.Clamp(zone, 0, 9);
			if (index < zonecolors.Length)
			{
				return zonecolors[index];
			}

			return "#FFFFFF";
		}

		/// <summary>
		/// Reverses the imagery palette before indexing, so zone 0 takes the list's last entry.
		/// </summary>
		private string GetImageryZoneColor(int numzones, int zone)
		{
			var zonecolors = TalreVanImageryColors.Standard10ZoneColors().Reverse().ToArray();
			int index = IntHelper.Clamp(zone, 0, 9);
			if (index < zonecolors.Length)
			{
				return zonecolors[index];
			}

			return "#FFFFFF";
		}

		/// <summary>
		/// Indexes the ElnoRex palette in its own order, with the same clamp to 0..9 and the same
		/// white fallback.
		/// </summary>
		private string GetElnoRexZoneColor(int numzones, int zone)
		{
			var zonecolors = ElnoRexMapColors.Standard10ZoneColors().ToArray();
			int index = IntHelper.Clamp(zone, 0, 9);
			if (index < zonecolors.Length)
			{
				return zonecolors[index];
			}

			return "#FFFFFF";
		}

		/// <summary>
		/// Accepts either a bare legend name or a JSON object. Empty text and the ten-zone standard
		/// name give a default instance. The other built-in names give a default instance renamed,
		/// so its NumberOfZones stays 10 and GetNumberOfZones supplies the real count. Any other
		/// text is parsed as JSON.
		/// </summary>
		public static VariableRateLegend_Data_V1 Load(string data)
		{
			VariableRateLegend_Data_V1 legend_data = null;

			bool isKnown = data == "" || data == "Standard 10 Zone";

			if (isKnown)
			{
				legend_data = new VariableRateLegend_Data_V1();
			}
			else
			{
				bool named = data == "Standard 1 Zone"
				               || data == "Standard 2 Zone"
				               || data == "Standard 3 Zone"
				               || data == "Standard 4 Zone"
				               || data == "Standard 5 Zone"
				               || data == "Standard 6 Zone"
				               || data == "Standard 7 Zone"
				               || data == "Standard 8 Zone"
				               || data == "Standard 9 Zone"
				               || data == "Imagery 10 Zone"
				               || data == "ElnoRex 10 Zone";

				if (named)
				{
					legend_data = new VariableRateLegend_Data_V1();
					legend_data.LegendName = data;
				}
				else
				{
					try
					{
						// A plain unknown name such as "My Legend" is not valid JSON, so parsing
						// throws and the result is the standard ten-zone legend, without that
						// name.
						legend_data = JsonConvert.DeserializeObject<VariableRateLegend_Data_V1>(data);
					}
					catch
					{
						//Fall back to the classic colors:
						legend_data = new VariableRateLegend_Data_V1();
					}
				}
			}

			return legend_data;
		}

		/// <summary>
		/// Load can read this output back: it is not a bare name, so Load parses it as JSON.
		/// </summary>
		public override string ToString()
		{
			string jsonData = JsonConvert.SerializeObject(this);
			return jsonData;
		}

		/// <summary>
		/// Judged by the name alone, against the known names list in SwatConstants.
		/// </summary>
		public bool IsCustom => IsCustomLegendName(LegendName);
		/// <summary>
		/// Loads the data first, so a JSON blob is judged by the legend name it holds. If loading
		/// gives null, the raw string is checked instead.
		/// </summary>
		public static bool IsCustomLegend(string legendData)
		{
			//Need to load custom legend based off of the new format
			var legend = Load(legendData);
			// For example, the text "Plain" fails to parse and loads as the standard ten-zone
			// legend, so the check below uses that name and not "Plain".
			if (legend == null)
			{
				return IsCustomLegendName(legendData);
			}

			return IsCustomLegendName(legend.LegendName);
		}

		public static bool IsCustomLegendName(string legendName)
		{
			return !SwatConstants.VariableRatePrescriptions.Legends.KnownLegendNames.Contains(legendName);
		}
	}
}

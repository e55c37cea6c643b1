/*
 * Converts farm records to and from FarmDto, compares them field by field, and derives calculation
 * and display defaults from their stored strings. ToDto and FromDto cover the same property set,
 * but FromDto leaves FarmID alone unless asked. UtmZoneNumber and InNorthernHemisphere parse the
 * free-text UTM zone and fall back to fixed defaults. The unit helpers read AcresUnit and
 * SoilTestSampleUnit to choose between metric and imperial strings. GetDefaultProductUnits sends
 * the call to a private liquid or granular helper, and both helpers depend on IsMetric.
 */
using System.Text.RegularExpressions;
using CropRecordsPCL.GIS;

namespace CropRecordsPCL.Models.Farm.Farm;

public static class FarmPropertiesExtensions
{
	/// <summary>
	/// Assigns every farm property, FarmID included, to a new FarmDto, so the result carries
	/// everything PropertyEquality and FromDto read.
	/// </summary>
	public static FarmDto ToDto(this IFarmProperties that)
		=> new FarmDto()
		{
			FarmID = that.FarmID,
			FarmName = that.FarmName,
			SoilTestPrefix = that.SoilTestPrefix,
			Country = that.Country,
			OwnedByCompanyID = that.OwnedByCompanyID,
			TestFarm = that.TestFarm,
			Location = that.Location,
			Province = that.Province,
			City = that.City,
			ListInDirectory = that.ListInDirectory,
			TimeZone = that.TimeZone,
			Acres = that.Acres,
			AcresUnit = that.AcresUnit,
			UTMZone = that.UTMZone,
			SoilTestSampleDepth1 = that.SoilTestSampleDepth1,
			SoilTestSampleDepth0 = that.SoilTestSampleDepth0,
			SoilTestSampleUnit = that.SoilTestSampleUnit,
			PolygridSoilTestAreaPerSampleDefault = that.PolygridSoilTestAreaPerSampleDefault,
			PolygridSoilTestSampleLocationSelectionStrategyDefault =
				that.PolygridSoilTestSampleLocationSelectionStrategyDefault,
			PrimaryServiceProviderID = that.PrimaryServiceProviderID,
			FileSyncDirectoryName = that.FileSyncDirectoryName,
			ShortFarmName = that.ShortFarmName
		};

	/// <summary>
	/// Overwrites the target's properties with the dto's values. FarmID is kept unless includeId is
	/// true, so an existing record can take edits without changing its identity.
	/// </summary>
	public static void FromDto(this IFarmProperties that, IFarmProperties dto, bool includeId = false)
	{
		that.FarmName = dto.FarmName;
		that.SoilTestPrefix = dto.SoilTestPrefix;
		that.Country = dto.Country;
		that.OwnedByCompanyID = dto.OwnedByCompanyID;
		that.TestFarm = dto.TestFarm;
		that.Location = dto.Location;
		that.Province = dto.Province;
		that.City = dto.City;
		that.ListInDirectory = dto.ListInDirectory;
		that.TimeZone = dto.TimeZone;
		that.Acres = dto.Acres;
		that.AcresUnit = dto.AcresUnit;
		that.UTMZone = dto.UTMZone;
		that.SoilTestSampleDepth1 = dto.SoilTestSampleDepth1;
		that.SoilTestSampleDepth0 = dto.SoilTestSampleDepth0;
		that.SoilTestSampleUnit = dto.SoilTestSampleUnit;
		that.PolygridSoilTestAreaPerSampleDefault = dto.PolygridSoilTestAreaPerSampleDefault;
		that.PolygridSoilTestSampleLocationSelectionStrategyDefault =
			dto.PolygridSoilTestSampleLocationSelectionStrategyDefault;
		that.PrimaryServiceProviderID = dto.PrimaryServiceProviderID;
		that.FileSyncDirectoryName = dto.FileSyncDirectoryName;
		that.ShortFarmName = dto.ShortFarmName;
		// Only with includeId set does the key move across, for example when a new record must
		// take the dto's FarmID.
		if (includeId)
		{
			that.FarmID = dto.FarmID;
		}
	}

	/// <summary>
	/// Returns true when both are null, or when FarmID and every other property match. Strings are
	/// compared ordinally, so "Farm" and "farm" count as different.
	/// </summary>
	public static bool PropertyEquality(this IFarmProperties source, IFarmProperties? other)
	{
		// Because this is an extension method, it can be called on a null source, and this check
		// covers that case.
		if (source == null && other == null)
		{
			return true;
		}
		if (source == null || other == null)
		{
			return false;
		}
		// Unlike FromDto without includeId, this comparison includes FarmID, so two farms with
		// identical details but different IDs are unequal.
		if (source.FarmID.Equals(other.FarmID) &&
		    string.Equals(source.FarmName, other.FarmName, StringComparison.Ordinal) &&
		    string.Equals(source.SoilTestPrefix, other.SoilTestPrefix, StringComparison.Ordinal) &&
		    string.Equals(source.Country, other.Country, StringComparison.Ordinal) &&
		    source.OwnedByCompanyID.Equals(other.OwnedByCompanyID) &&
		    source.TestFarm.Equals(other.TestFarm) &&
		    string.Equals(source.Location, other.Location, StringComparison.Ordinal) &&
		    string.Equals(source.Province, other.Province, StringComparison.Ordinal) &&
		    string.Equals(source.City, other.City, StringComparison.Ordinal) &&
		    source.ListInDirectory.Equals(other.ListInDirectory) &&
		    string.Equals(source.TimeZone, other.TimeZone, StringComparison.Ordinal) &&
		    source.Acres.Equals(other.Acres) &&
		    string.Equals(source.AcresUnit, other.AcresUnit, StringComparison.Ordinal) &&
		    string.Equals(source.UTMZone, other.UTMZone, StringComparison.Ordinal) &&
		    source.SoilTestSampleDepth1.Equals(other.SoilTestSampleDepth1) &&
		    source.SoilTestSampleDepth0.Equals(other.SoilTestSampleDepth0) &&
		    string.Equals(source.SoilTestSampleUnit, other.SoilTestSampleUnit, StringComparison.Ordinal) &&
		    source.PolygridSoilTestAreaPerSampleDefault.Equals(other.PolygridSoilTestAreaPerSampleDefault) &&
		    string.Equals(source.PolygridSoilTestSampleLocationSelectionStrategyDefault,
			    other.PolygridSoilTestSampleLocationSelectionStrategyDefault, StringComparison.Ordinal) &&
		    source.PrimaryServiceProviderID.Equals(other.PrimaryServiceProviderID) &&
		    string.Equals(source.FileSyncDirectoryName, other.FileSyncDirectoryName, StringComparison.Ordinal) &&
		    string.Equals(source.ShortFarmName, other.ShortFarmName, StringComparison.Ordinal))
		{
			return true;
		}
		return false;
	}

	/// <summary>
	/// Matches the first run of digits anywhere in the zone text; for example, "12N" gives "12".
	/// </summary>
	private static Regex UtmZonePattern { get; } = new Regex("[0-9]+");
	/// <summary>
	/// Fallback zone number, returned when the UTM zone text is null or holds no digits.
	/// </summary>
	private static int DefaultUtmZone => 13;
	/// <summary>
	/// Returned by InNorthernHemisphere for a null farm.
	/// </summary>
	private static bool DefaultInNorthernHemisphere => true;

	/// <summary>
	/// Reads the numeric part of UTMZone: "14S" yields 14, while null, "" or text without digits
	/// yields DefaultUtmZone. A digit run too large for an int makes int.Parse throw.
	/// </summary>
	public static int UtmZoneNumber(this IFarmProperties that)
	{
		Match match = UtmZonePattern.Match(that.UTMZone ?? string.Empty);
		if (match.Success)
		{
			return int.Parse(match.Value);
		}
		return DefaultUtmZone;
	}

	/// <summary>
	///     User data, true if country is not a country in the southern hemisphere, true if nothing found.
	/// </summary>
	public static bool InNorthernHemisphere(this IFarmProperties that)
	{
		if (that == null)
		{
			return DefaultInNorthernHemisphere;
		}
		// With no zone text, the hemisphere is decided by the country instead.
		if (string.IsNullOrEmpty(that.UTMZone))
		{
			return Hemispheres.InSouthernHemisphere(that.Country) == false;
		}
		// Any 's' or 'S' anywhere in the zone text marks it southern: "20S" gives false and "20N"
		// gives true.
		return that.UTMZone.Contains('s', StringComparison.InvariantCultureIgnoreCase) == false;
	}

	/// <summary>
	/// True only when the lowercased AcresUnit is in the metric set; a null source gives false.
	/// </summary>
	public static bool IsMetric(this IFarmProperties source)
		=> source != null && SwatConstants.Areas.MetricSet.Contains(source.AcresUnit.ToLower());

	/// <summary>
	/// Returns AcresUnit in its original casing when its lowercase form is in the metric or
	/// imperial set, and "ac" otherwise. A null source also gives "ac".
	/// </summary>
	public static string GetAreaUnits(this IFarmProperties? source)
	{
		if (source == null)
		{
			return "ac";
		}

		string result = source.AcresUnit;

		if (SwatConstants.Areas.MetricSet.Contains(result.ToLower()))
		{
			return result;
		}

		if (SwatConstants.Areas.ImperialSet.Contains(result.ToLower()))
		{
			return result;
		}

		return "ac";
	}

	/// <summary>
	/// A null source, or a unit that is empty or only whitespace, yields "in"; otherwise the stored
	/// unit is returned unchanged.
	/// </summary>
	public static string GetSoilTestDefaultSampleUnit(this IFarmProperties? source)
	{
		if (string.IsNullOrWhiteSpace(source?.SoilTestSampleUnit))
		{
			return "in";
		}

		return source.SoilTestSampleUnit;
	}

	/// <summary>
	/// Picks the liquid or granular helper, and each helper then chooses metric or imperial by
	/// IsMetric. A metric farm gets "L/ha" for liquid and "kg/ha" for granular.
	/// </summary>
	public static string GetDefaultProductUnits(this IFarmProperties? source, bool liquid)
	{
		if (!liquid)

		{
			return source.GetDefaultGranularProductUnits();
		}

		return source.GetDefaultLiquidProductUnits();
	}

	/// <summary>
	/// A null farm, or one whose area unit is not metric, gets the imperial liquid unit.
	/// </summary>
	private static string GetDefaultLiquidProductUnits(this IFarmProperties? source)
	{
		if (source == null || !source.IsMetric())
		{
			return "gal/ac US";
		}
		return "L/ha";
	}

	/// <summary>
	/// Works like the liquid helper: the result is "lbs/ac" unless the farm is metric.
	/// </summary>
	private static string GetDefaultGranularProductUnits(this IFarmProperties? source)
	{
		if (source == null || !source.IsMetric())
		{
			return "lbs/ac";
		}
		return "kg/ha";
	}
}

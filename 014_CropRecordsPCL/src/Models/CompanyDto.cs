/*
 * Holds the company DTO, its mapping and comparison helpers, and the company type literals.
 * CompanyDto mirrors ICompanyProperties. ToDto and FromDto copy all twenty members between
 * implementations, and FromDto copies CompanyID only on request. PropertyEquality compares every
 * member. The CompanyType helpers translate between the Values enum and the strings stored in
 * CompanyType. A member added to ICompanyProperties needs matching lines in ToDto, FromDto and
 * PropertyEquality, or it is dropped or ignored without any error.
 */
using System.Collections.Frozen;

namespace CropRecordsPCL.Models;
#nullable enable

public class CompanyDto : ICompanyProperties
{
	public Guid CompanyID { get; set; }
	/// <summary>
	/// The null! defaults leave these strings null on a new instance despite their non-nullable
	/// annotation, so they must be assigned before use.
	/// </summary>
	public string CompanyName { get; set; } = null!;
	public string Description { get; set; } = null!;
	public string Website { get; set; } = null!;
	public string CompanyType { get; set; } = null!;
	public Guid LogoFileReferenceID { get; set; }
	public string FileSyncDirectoryName { get; set; } = null!;
	public string FileSyncRootDirectoryName { get; set; } = null!;
	public string VRSoilTestFormat { get; set; } = null!;
	public int SoilSamplingNotificationDaysThreshold { get; set; }
	public long SoilTestSampleDepth0 { get; set; }
	public long SoilTestSampleDepth1 { get; set; }
	public string SoilTestSampleUnit { get; set; } = null!;
	public string DefaultPlantStandUnit { get; set; } = null!;
	public string AcresUnit { get; set; } = null!;
	public string? Country { get; set; }
	public string? Province { get; set; }
	public string? City { get; set; }
	public double PolygridSoilTestAreaPerSampleDefault { get; set; }
	public string PolygridSoilTestSampleLocationSelectionStrategyDefault { get; set; }
}

public static class CompanyPropertiesExtensions
{
	public static CompanyDto ToDto(this ICompanyProperties that)
	{
		var dto = new CompanyDto
		{
			CompanyID = that.CompanyID,
			CompanyName = that.CompanyName,
			Description = that.Description,
			Website = that.Website,
			CompanyType = that.CompanyType,
			LogoFileReferenceID = that.LogoFileReferenceID,
			FileSyncDirectoryName = that.FileSyncDirectoryName,
			FileSyncRootDirectoryName = that.FileSyncRootDirectoryName,
			VRSoilTestFormat = that.VRSoilTestFormat,
			SoilSamplingNotificationDaysThreshold = that.SoilSamplingNotificationDaysThreshold,
			SoilTestSampleDepth0 = that.SoilTestSampleDepth0,
			SoilTestSampleDepth1 = that.SoilTestSampleDepth1,
			SoilTestSampleUnit = that.SoilTestSampleUnit,
			DefaultPlantStandUnit = that.DefaultPlantStandUnit,
			AcresUnit = that.AcresUnit,
			City = that.City,
			Country = that.Country,
			Province = that.Province,
			PolygridSoilTestAreaPerSampleDefault = that.PolygridSoilTestAreaPerSampleDefault,
			PolygridSoilTestSampleLocationSelectionStrategyDefault = that.PolygridSoilTestSampleLocationSelectionStrategyDefault
		};

		return dto;
	}

	/// <summary>
	/// Copies onto an existing object. CompanyID is taken only when includeId is true, so by
	/// default the target keeps its identity.
	/// </summary>
	public static void FromDto(this ICompanyProperties that, ICompanyProperties dto, bool includeId = false)
	{
		that.CompanyName = dto.CompanyName;
		that.Description = dto.Description;
		that.Website = dto.Website;
		that.CompanyType = dto.CompanyType;
		that.LogoFileReferenceID = dto.LogoFileReferenceID;
		that.FileSyncDirectoryName = dto.FileSyncDirectoryName;
		that.FileSyncRootDirectoryName = dto.FileSyncRootDirectoryName;
		that.VRSoilTestFormat = dto.VRSoilTestFormat;
		that.SoilSamplingNotificationDaysThreshold = dto.SoilSamplingNotificationDaysThreshold;
		that.SoilTestSampleDepth0 = dto.SoilTestSampleDepth0;
		that.SoilTestSampleDepth1 = dto.SoilTestSampleDepth1;
		that.SoilTestSampleUnit = dto.SoilTestSampleUnit;
		that.DefaultPlantStandUnit = dto.DefaultPlantStandUnit;
		that.AcresUnit = dto.AcresUnit;
		that.City = dto.City;
		that.Country = dto.Country;
		that.Province = dto.Province;
		that.PolygridSoilTestAreaPerSampleDefault = dto.PolygridSoilTestAreaPerSampleDefault;
		that.PolygridSoilTestSampleLocationSelectionStrategyDefault = dto.PolygridSoilTestSampleLocationSelectionStrategyDefault;
		if (includeId) { that.CompanyID = dto.CompanyID; }
	}

	/// <summary>
	/// Two nulls count as equal and a single null as unequal. Otherwise every member must match,
	/// and strings are compared case-sensitively by ordinal, so "Farm" and "farm" differ.
	/// </summary>
	public static bool PropertyEquality(this ICompanyProperties source, ICompanyProperties other)
	{
		if (source == null && other == null) { return true; }
		if (source == null || other == null) { return false; }

		// Each nested check falls through to the final return false on the first mismatch.
		// CompanyID is compared last, only after all other members agree.
		if (string.Equals(source.CompanyName, other.CompanyName, StringComparison.Ordinal))
		{
			if (string.Equals(source.Description, other.Description, StringComparison.Ordinal))
			{
				if (string.Equals(source.Website, other.Website, StringComparison.Ordinal))
				{
					if (string.Equals(source.CompanyType, other.CompanyType, StringComparison.Ordinal))
					{
						if (source.LogoFileReferenceID.Equals(other.LogoFileReferenceID))
						{
							if (string.Equals(source.FileSyncDirectoryName, other.FileSyncDirectoryName,
									StringComparison.Ordinal))
							{
								if (string.Equals(source.FileSyncRootDirectoryName, other.FileSyncRootDirectoryName,
										StringComparison.Ordinal))
								{
									if (string.Equals(source.VRSoilTestFormat, other.VRSoilTestFormat,
											StringComparison.Ordinal))
									{
										if (source.SoilSamplingNotificationDaysThreshold.Equals(other
												    .SoilSamplingNotificationDaysThreshold))
										{
											if (source.SoilTestSampleDepth0.Equals(other.SoilTestSampleDepth0))
											{
												if (source.SoilTestSampleDepth1.Equals(other.SoilTestSampleDepth1))
												{
													if (string.Equals(source.SoilTestSampleUnit, other.SoilTestSampleUnit,
															StringComparison.Ordinal))
													{
														if (string.Equals(source.DefaultPlantStandUnit,
																other.DefaultPlantStandUnit, StringComparison.Ordinal))
														{
															if (string.Equals(source.AcresUnit, other.AcresUnit,
																	StringComparison.Ordinal))
															{
																// string.Equals treats two null strings as equal, so
																// City, Country or Province missing on both sides
																// still passes.
																if (string.Equals(source.City, other.City, StringComparison.Ordinal))
																{
																	if (string.Equals(source.Country, other.Country,
																		        StringComparison.Ordinal))
																	{
																		if (string.Equals(source.Province, other.Province,
																			        StringComparison.Ordinal))
																		{
																			// double.Equals is exact, so 0.1 + 0.2 against 0.3
																			// is unequal, while two NaN values compare equal.
																			if (source
																			   .PolygridSoilTestAreaPerSampleDefault
																			   .Equals(
																					other.PolygridSoilTestAreaPerSampleDefault))
																			{
																				if (string.Equals(
																						source.PolygridSoilTestSampleLocationSelectionStrategyDefault,
																						other.PolygridSoilTestSampleLocationSelectionStrategyDefault,
																						StringComparison.Ordinal))
																				{
																					return source.CompanyID.Equals(other
																						.CompanyID);
																				}
																			}
																		}
																	}
																}
															}
														}
													}
												}
											}
										}
									}
								}
							}
						}
					}
				}
			}
		}

		return false;
	}

	/// <summary>
	/// Compares the stored string with the literal by ordinal equality, so a type stored as
	/// "consultant group" matches neither helper.
	/// </summary>
	public static bool IsConsultantGroup(this ICompanyProperties that) =>
		that.CompanyType == CompanyType.ConsultantGroup;

	public static bool IsFarm(this ICompanyProperties that) => that.CompanyType == CompanyType.Farm;

	/// <summary>
	/// Stores the literal, not the enum number: SetCompanyType(Values.ConsultantGroup) writes
	/// "Consultant Group".
	/// </summary>
	public static void SetCompanyType(this ICompanyProperties that, CompanyType.Values type) =>
		that.CompanyType = CompanyType.GetLiteral(type);
}

/// <summary>
/// Maps the Values enum to the strings saved in CompanyType and back through two frozen
/// dictionaries. Both must list the same pairs for IsValid and GetLiteral to agree.
/// </summary>
public static class CompanyType
{
	/// <summary>
	/// Built once when the class is first used. A frozen dictionary cannot be changed afterwards.
	/// </summary>
	private static System.Collections.Frozen.FrozenDictionary<Values, string> CompanyTypeLiterals { get; } =
		new Dictionary<Values, string> { { Values.Farm, "Farm" }, { Values.ConsultantGroup, "Consultant Group" } }
			.ToFrozenDictionary();

	private static System.Collections.Frozen.FrozenDictionary<string, Values> CompanyTypeReverseLookup { get; } =
		new Dictionary<string, Values> { { "Farm", Values.Farm }, { "Consultant Group", Values.ConsultantGroup } }
			.ToFrozenDictionary();

	/// <summary>
	/// The check is case-sensitive: "Farm" is valid and "farm" is not.
	/// </summary>
	public static bool IsValid(string type) =>
		CompanyTypeReverseLookup.ContainsKey(type);

	/// <summary>
	/// Throws KeyNotFoundException for a Values number outside the table, such as one cast from 2.
	/// </summary>
	public static string GetLiteral(Values type) => CompanyTypeLiterals[type];

	public enum Values
	{
		Farm = 0,
		ConsultantGroup = 1
	}

	/// <summary>
	/// Computed on each access through GetLiteral, so these always match the table that
	/// SetCompanyType uses.
	/// </summary>
	public static string Farm => GetLiteral(Values.Farm);
	public static string ConsultantGroup => GetLiteral(Values.ConsultantGroup);
}

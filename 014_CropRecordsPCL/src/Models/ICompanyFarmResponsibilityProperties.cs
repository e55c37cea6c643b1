/*
 * Farm responsibility DTO with copying helpers, plus the group type and the accessor for the
 * standard responsibility list. Each record carries company, farm and farm contact IDs along with
 * Responsibility and Season strings.
 */
namespace CropRecordsPCL.Models;
#nullable enable

public class CompanyFarmResponsibilityDto : ICompanyFarmResponsibilitiesProperties
{
	public Guid CompanyFarmResponsibilityID { get; set; }
	public Guid CompanyID { get; set; }
	public Guid FarmContactID { get; set; }
	public Guid FarmID { get; set; }
	/// <summary>
	/// These strings are null on a new instance despite their annotation, so set them before
	/// reading.
	/// </summary>
	public string Responsibility { get; set; } = null!;
	public string Season { get; set; } = null!;
}

public static class CompanyFarmResponsibilityExtensions
{
	public static CompanyFarmResponsibilityDto ToDto(this ICompanyFarmResponsibilitiesProperties that)
	{
		var dto = new CompanyFarmResponsibilityDto
		{
			CompanyID = that.CompanyID,
			FarmID = that.FarmID,
			FarmContactID = that.FarmContactID,
			Responsibility = that.Responsibility,
			Season = that.Season,
			CompanyFarmResponsibilityID = that.CompanyFarmResponsibilityID
		};
		return dto;
	}

	/// <summary>
	/// Copies every member except the ID, which is copied only when includeId is true.
	/// </summary>
	public static void FromDto(this ICompanyFarmResponsibilitiesProperties that,
		ICompanyFarmResponsibilitiesProperties dto, bool includeId = false)
	{
		that.CompanyID = dto.CompanyID;
		that.FarmID = dto.FarmID;
		that.FarmContactID = dto.FarmContactID;
		that.Responsibility = dto.Responsibility;
		that.Season = dto.Season;
		if (includeId) { that.CompanyFarmResponsibilityID = dto.CompanyFarmResponsibilityID; }
	}
}

public class CompanyFarmResponsibilityGroup
{
	public string Title { get; set; }
	public string Tag { get; set; }

	public CompanyFarmResponsibilityGroup()
	{
		Title = "";
		Tag = "";
	}
}

public static class ICompanyFarmResponsibility_Manager
{
	/// <summary>
	/// ToList builds a new list on each call, so adding or removing entries affects neither the
	/// constant source nor other callers.
	/// </summary>
	public static List<CompanyFarmResponsibilityGroup> StandardResponsibilities() => SwatConstants.CompanyFarmResponsibilities.StandardResponsibilities.ToList();
}

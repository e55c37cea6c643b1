/*
 * Sampling access DTO linking a sampling company and an owning company to a farm, with helpers
 * that map it to and from ICompanyFarmSamplingAccessProperties. The timestamps are NodaTime
 * Instant structs, so they are copied by value.
 */
using NodaTime;

namespace CropRecordsPCL.Models;
#nullable enable

public class CompanyFarmSamplingAccessDto : ICompanyFarmSamplingAccessProperties
{
	public Guid CompanyFarmSamplingAccessID { get; set; }
	public Guid SamplingCompanyID { get; set; }
	public Guid OwnedByCompanyID { get; set; }
	public Guid FarmID { get; set; }
	public bool Active { get; set; }

	public Instant CreatedAt { get; set; }

	public Instant UpdatedAt { get; set; }
}

public static class CompanyFarmSamplingAccessExtensions
{
	public static CompanyFarmSamplingAccessDto ToDto(this ICompanyFarmSamplingAccessProperties access)
	{
		var dto = new CompanyFarmSamplingAccessDto
		{
			CompanyFarmSamplingAccessID = access.CompanyFarmSamplingAccessID,
			SamplingCompanyID = access.SamplingCompanyID,
			OwnedByCompanyID = access.OwnedByCompanyID,
			FarmID = access.FarmID,
			Active = access.Active,
			CreatedAt = access.CreatedAt,
			UpdatedAt = access.UpdatedAt
		};
		return dto;
	}

	/// <summary>
	/// Unlike the ID, CreatedAt and UpdatedAt are always overwritten from the source, so the target
	/// ends up with the timestamps the DTO carries rather than its own.
	/// </summary>
	public static void FromDto(this ICompanyFarmSamplingAccessProperties that, ICompanyFarmSamplingAccessProperties dto,
		bool includeId = false)
	{
		that.SamplingCompanyID = dto.SamplingCompanyID;
		that.OwnedByCompanyID = dto.OwnedByCompanyID;
		that.FarmID = dto.FarmID;
		that.Active = dto.Active;
		that.CreatedAt = dto.CreatedAt;
		that.UpdatedAt = dto.UpdatedAt;
		if (includeId) { that.CompanyFarmSamplingAccessID = dto.CompanyFarmSamplingAccessID; }
	}
}

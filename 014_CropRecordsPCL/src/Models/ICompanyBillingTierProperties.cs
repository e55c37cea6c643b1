/*
 * Billing tier assignment DTO and helpers that copy it between ICompanyBillingTierProperties
 * implementations. FromDto takes CompanyBillingTierId only on request.
 */
namespace CropRecordsPCL.Models;

public class CompanyBillingTierDto : ICompanyBillingTierProperties
{
	public Guid CompanyBillingTierId { get; set; }
	public Guid BillingCompanyId { get; set; }
	public Guid CompanyId { get; set; }
	public Guid BillingTierId { get; set; }
	public long ActiveFromTicks { get; set; }
	/// <summary>
	/// A new DTO's range ends at DateTime.MaxValue, so unless ActiveToTicks is set the range has no
	/// practical end.
	/// </summary>
	public long ActiveToTicks { get; set; } = DateTime.MaxValue.Ticks;
}

public static class CompanyBillingTierPropertiesExtensions
{
	public static void FromDto(this ICompanyBillingTierProperties target, ICompanyBillingTierProperties source,
		bool includeId = false)
	{
		target.BillingCompanyId = source.BillingCompanyId;
		target.CompanyId = source.CompanyId;
		target.BillingTierId = source.BillingTierId;
		// Both bounds are DateTime tick counts, copied as they stand with no check that the start
		// comes before the end.
		target.ActiveFromTicks = source.ActiveFromTicks;
		target.ActiveToTicks = source.ActiveToTicks;
		if (includeId) { target.CompanyBillingTierId = source.CompanyBillingTierId; }
	}

	public static CompanyBillingTierDto ToDto(this ICompanyBillingTierProperties source)
	{
		var dto = new CompanyBillingTierDto
		{
			CompanyBillingTierId = source.CompanyBillingTierId,
			BillingCompanyId = source.BillingCompanyId,
			CompanyId = source.CompanyId,
			BillingTierId = source.BillingTierId,
			ActiveFromTicks = source.ActiveFromTicks,
			ActiveToTicks = source.ActiveToTicks
		};

		return dto;
	}
}

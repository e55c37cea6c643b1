/*
 * DTO for a company's billing tier assignment, with its active range in ticks and, when present,
 * the BillingTierDto it refers to.
 */
#nullable enable

namespace CropRecordsPCL.Models;

public class CompanyBillingTierWithBillingTierDto : ICompanyBillingTierProperties
{
    public Guid CompanyBillingTierId { get; set; }
    public Guid BillingCompanyId { get; set; }
    public Guid CompanyId { get; set; }
    public Guid BillingTierId { get; set; }
    public long ActiveFromTicks { get; set; }
    public long ActiveToTicks { get; set; }
    public BillingTierDto? BillingTier { get; set; }
}

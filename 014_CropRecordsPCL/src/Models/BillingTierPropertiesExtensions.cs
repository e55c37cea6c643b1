/*
 * Copies billing tier fields between any two IBillingTierProperties implementations and builds a
 * BillingTierDto from one. FromDto keeps the target's own BillingTierId unless includeId is true.
 */
namespace CropRecordsPCL.Models;
#nullable enable

public static class BillingTierPropertiesExtensions
{
    public static void FromDto(this IBillingTierProperties props, IBillingTierProperties source, bool includeId = false)
    {
        if (includeId) { props.BillingTierId = source.BillingTierId; }
        props.CompanyId = source.CompanyId;
        props.Name = source.Name;
    }

    public static BillingTierDto ToDto(this IBillingTierProperties source)
    {
        var dto = new BillingTierDto
        {
            BillingTierId = source.BillingTierId,
            CompanyId = source.CompanyId,
            Name = source.Name,
        };
        return dto;
    }
}

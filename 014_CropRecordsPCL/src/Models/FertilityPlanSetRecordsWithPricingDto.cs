/*
 * Carries a set of plan records with product prices for the PriceDateFrom to PriceDateTo range.
 */
namespace CropRecordsPCL.Models;

public class FertilityPlanSetRecordsWithPricingDto {
    public DateTime PriceDateFrom { get; set; }
    public DateTime PriceDateTo { get; set; }
    public FertilityPlanSetRecordDto[] Records { get; set; } = Array.Empty<FertilityPlanSetRecordDto>();
    public ProductPriceDto[] Prices { get; set; } = Array.Empty<ProductPriceDto>();
}

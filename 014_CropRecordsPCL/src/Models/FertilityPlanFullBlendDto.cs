/*
 * Bundles one plan row with its optional blend and fertilizer; required members force initializers
 * to set all three, even to null.
 */
namespace CropRecordsPCL.Models;

public class FertilityPlanFullBlendDto : IFertilityPlanFullBlend<FertilityPlanBlendDto, BlendDto, FertilizerDto>
{
    public required FertilityPlanBlendDto FertilityPlanBlend { get; set; }
    public required BlendDto Blend { get; set; }
    public required FertilizerDto Fertilizer { get; set; }
}

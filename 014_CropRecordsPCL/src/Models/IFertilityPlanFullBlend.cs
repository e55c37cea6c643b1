/*
 * Generic joined view pairing a plan blend with its blend and fertilizer; the fertilizer type
 * parameter carries no constraint.
 */
namespace CropRecordsPCL.Models;

public interface IFertilityPlanFullBlend<TFertilityPlanBlend, TBlend, TFertilizer>
where TFertilityPlanBlend : IFertilityPlanBlendProperties
where TBlend : IBlendProperties 
{
        public TFertilityPlanBlend FertilityPlanBlend { get;  set; }
        public TBlend Blend { get; set; }
        public TFertilizer Fertilizer { get; set; }
}

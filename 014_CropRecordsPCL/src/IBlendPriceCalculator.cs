/*
 * Computes a single blend price from its per-unit label and the component prices.
 */
using CropRecordsPCL.Models.Fertilizer.Blend;

namespace CropRecordsPCL;

public interface IBlendPriceCalculator
{
    double Calculate(string blendUnitPer, IEnumerable<BlendComponentPrice> blendComponents);
}

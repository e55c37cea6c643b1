/*
 * Prices a blend by adding, for each component, its percent as a fraction (25 becomes 0.25) in the
 * blend's unit times that component's price; no components give 0.
 */
using System.Collections.Generic;
using CropRecordsPCL.Models.Fertilizer.Blend;

namespace CropRecordsPCL
{
	public class BlendPriceCalculator : IBlendPriceCalculator
	{
		public double Calculate(string blendUnitPer, IEnumerable<BlendComponentPrice> blendComponents)
		{
			double totalCost = 0;
			foreach(var blendComponent in blendComponents)
			{
				var qty = new QuantityWithUnits { Quantity = blendComponent.Percent / 100d, Unit = blendUnitPer, LbsPerImperialGallon = blendComponent.LbsPerImperialGallon };
				totalCost += qty * blendComponent.Price;
			}
			return totalCost;
		}
	}
}

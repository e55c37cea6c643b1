using CropRecordsPCL.Models;
using CropRecordsPCL.Models.Fertilizer;
using CropRecordsPCL.Models.Fertilizer.Blend;
using CropRecordsPCL.Models.Farm.Farm;
using System;

namespace CropRecordsPCL
{
	/// <summary>
	/// Cost per area helpers; the result unit follows the quantity's area unit.
	/// </summary>
	public static class CostPerAcre_Manager
	{
		/// <summary>
		/// For blend and rate we need:
		/// 1)Price per UnitOfMeasureVolume, Area, or weigh t.
		/// eg a price of 10 dollars per pound would be entered as Price = 10, UnitPer = "lb"
		/// A price of 10 dollars per ha would be entered as Price = 10, UnitPer = "ha"
		/// 2) BlendRate of blend. it doesnt matter what you enter for the unit as its only a multiplier
		/// </summary>
		public static void FromBlend(this CostPerAcre costPerAcre, IBlend blend, int cropYear, double rate, PricePerQuantityCache pricePerQuantityCache = null, IFertilizer_LazyLoader fertilizerLazyLoader = null)
		{
			var quantityPerArea = new QuantityPerArea();
			QuantityPerArea_Manager.FromBlend(quantityPerArea, blend, rate, fertilizerLazyLoader);

			// With a cache, repeat lookups for the same blend and year reuse the first price.
			var pricePerUnit = pricePerQuantityCache != null ? pricePerQuantityCache.FetchForBlend(blend, cropYear) : blend.IPricePerUnit(cropYear);
			costPerAcre.Value = (pricePerUnit * quantityPerArea).Value;
		}

		public static void FromFertilizer(this CostPerAcre costPerAcre, IFertilizer fertilizer, IFarm farm, int cropYear, double rate, string applicationPeriod, PricePerQuantityCache pricePerQuantityCache = null)
		{
			// The farm's area unit decides whether the fertilizer quantity is expressed in metric
			// units.
			bool isMetric = farm.IsMetric();
			var quantityPerArea = new QuantityPerArea();
			QuantityPerArea_Manager.FromFertilizer(quantityPerArea, fertilizer, rate, isMetric);
			var pricePerQuantity = pricePerQuantityCache != null ? pricePerQuantityCache.FetchForFertilizer(fertilizer, farm, cropYear, applicationPeriod) : fertilizer.PricePerUnit(farm, cropYear, applicationPeriod);
			costPerAcre.Value = (pricePerQuantity * quantityPerArea).Value;


		}

		public static void FromFertilityCropPlantingBlend(this CostPerAcre costPerAcre, IFertilityPlanCropPlantingBlend fertilityPlanCropPlantingBlend, IFarm farm, int cropYear, PricePerQuantityCache pricePerQuantityCache = null)
		{
			var rate = fertilityPlanCropPlantingBlend.Rate;
			var applicationPeriod = fertilityPlanCropPlantingBlend.ApplicationPeriod;

			// A non-empty BlendID selects the blend path; otherwise the single fertilizer is
			// priced, and the application period is used only there.
			if (fertilityPlanCropPlantingBlend.BlendID != Guid.Empty)
			{
				// No fertilizer loader is passed here, so the blend is resolved without one.
				FromBlend(costPerAcre, fertilityPlanCropPlantingBlend.IBlend, cropYear, rate, pricePerQuantityCache);
			}
			else
			{
				FromFertilizer(costPerAcre, fertilityPlanCropPlantingBlend.IFertilizer, farm, cropYear, rate, applicationPeriod, pricePerQuantityCache);
			}
		}

		/// <summary>
		/// Converts via AcresConverter with "hectares" and "acres" in that order.
		/// </summary>
		public static double CostPerHectare(this CostPerAcre costPerAcre)
		{
			return Helper.AcresConverter.ConvertUnits(costPerAcre.Value, "hectares", "acres");
		}
	}
}

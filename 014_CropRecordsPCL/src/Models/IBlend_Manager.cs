/*
 * Computes blend figures over IBlend from the blend's resolved fertilizer objects: a per-pound
 * price from current farm pricing, the price unit, conversion of a volume-based application rate
 * into a weight-based one, and the split of an applied blend quantity into per-fertilizer and
 * per-blend-fertilizer quantities. Dry blends are split by their stored weight percentages. Liquid
 * blends are first converted to volume percentages from each component's gallons, which come from
 * a report helper. The rate conversion uses the blend's pounds-per-imperial-gallon density,
 * computed from the six fixed slots plus the blend's blend-fertilizer records.
 */
using System;
using System.Collections.Generic;
using CropRecordsPCL.Models;
using NodaTime;
using CropRecordsPCL.Models.Fertilizer.BlendFertilizer;
using CropRecordsPCL.Reports;
using System.Runtime.InteropServices;

using Math = System.Math;

namespace CropRecordsPCL.Models
{
	public static class IBlend_Manager
	{
		/// <summary>
		/// Sums, over the six fixed slots only, each fertilizer's current price per lb times its
		/// share of the blend, giving a price per lb of blend. Example: 60% at 0.50 plus 40% at
		/// 0.25 gives 0.30 + 0.10 = 0.40.
		/// </summary>
		public static double Price_Total(this IBlend blend, IFarm farm)
		{
			return 0.0
			+ GetPriceForFertilizer(farm, blend.IFertilizer1, blend.FertilizerPct1)
			+ GetPriceForFertilizer(farm, blend.IFertilizer2, blend.FertilizerPct2)
			+ GetPriceForFertilizer(farm, blend.IFertilizer3, blend.FertilizerPct3)
			+ GetPriceForFertilizer(farm, blend.IFertilizer4, blend.FertilizerPct4)
			+ GetPriceForFertilizer(farm, blend.IFertilizer5, blend.FertilizerPct5)
			+ GetPriceForFertilizer(farm, blend.IFertilizer6, blend.FertilizerPct6)
			;
		}

		/// <summary>
		/// fertilizer must be non-null because its FertilizerID is read. A slot with Guid.Empty or
		/// a non-positive percent costs 0, and so does a fertilizer with no price for the farm at
		/// the current UTC time.
		/// </summary>
		private static double GetPriceForFertilizer(IFarm farm, IFertilizer fertilizer, double percent)
		{
			var priceTotal = 0.0;
			if (percent > 0 && fertilizer.FertilizerID != Guid.Empty)
			{
				var now = DateTime.UtcNow;
				var currentPricingForBlendFert = fertilizer.GetBestCurrentPriceForFarmAndDate(
					farm,
					now
				);

				// Percentages are on a 0-100 scale, so 25 becomes 0.25.
				var blendPct = percent / 100;
				if (currentPricingForBlendFert != null)
				{
					priceTotal = fertilizer.ProductPricePerLb(currentPricingForBlendFert) * blendPct;
				}
				else
				{
					priceTotal = 0;
				}
			}
			return priceTotal;
		}

		/// <summary>
		/// Takes the unit from slot 1's current price only, defaulting to "$/lb" when slot 1 is
		/// null or has no current price.
		/// </summary>
		public static string Price_Unit(this IBlend blend, IFarm farm)
		{
			var fert = blend.IFertilizer1;
			if(fert == null)
			{
				return "$/lb";
			}

			
			var now = DateTime.UtcNow;
			var priceUnit = "$/lb";
			var currentPricingForBlendFert = fert.GetBestCurrentPriceForFarmAndDate(
				farm,
				now
			);
			if(currentPricingForBlendFert != null) {
				priceUnit = currentPricingForBlendFert.PriceUnit;
			}
			return priceUnit;
		}

		/// <summary>
		/// A weight-based rate is returned unchanged. Otherwise the rate is treated as a volume per
		/// area and converted to pounds (imperial volume) or kilograms (metric volume) with the
		/// blend's LbsPerImperialGallon density. The result keeps the original area unit.
		/// </summary>
		public static RatePerArea ConvertRateToWeightBasedRate(this IBlend blend, RatePerArea ratePerArea, IFertilizer_LazyLoader fertilizerLazyLoader = null)
		{
			var quantityUnit = ratePerArea.RatePerAreaUnitOfMeasure.QuantityUnit;
			if (quantityUnit is WeightUnit) return ratePerArea;
			var volumeUnit = quantityUnit as VolumeUnit;
			var volume = new Volume(volumeUnit, ratePerArea.Rate);
			var destinationWeightUnit = getWeightUnitForVolumeUnit(volumeUnit);

			var weight = volume.ConvertToWeight(destinationWeightUnit, blend.LbsPerImperialGallon());
			return new RatePerArea
			{
				Rate = weight.Value,
				RatePerAreaUnitOfMeasure = getweightRatePerAreaUnitOfMeasure(weight, ratePerArea.RatePerAreaUnitOfMeasure)
			};
		}

		private static WeightUnit getWeightUnitForVolumeUnit(VolumeUnit volumeUnit)
		{
			if (volumeUnit.Metric) return new Kilograms();
			return new Lbs();

		}

		/// <summary>
		/// Only lbs or kg over acres or hectares are mapped; any other combination throws
		/// NotImplementedException.
		/// </summary>
		private static RatePerAreaUnitOfMeasure getweightRatePerAreaUnitOfMeasure(Weight weight, RatePerAreaUnitOfMeasure ratePerAreaUnitOfMeasure)
		{
			if (weight.Unit is Lbs)
			{
				if(ratePerAreaUnitOfMeasure.AreaUom is AreaUOMAcre) return new LbsPerAcre();
				if(ratePerAreaUnitOfMeasure.AreaUom is AreaUOMHectare) return new LbsPerHectare();
			}
			if(weight.Unit is Kilograms)
			{
				if(ratePerAreaUnitOfMeasure.AreaUom is AreaUOMHectare) return new KgPerHectare();
				if(ratePerAreaUnitOfMeasure.AreaUom is AreaUOMAcre) return new KgPerAcre();
			}

			throw new NotImplementedException();

		}

		/// <summary>
		/// The same stored percentages give different shares depending on Liquid: dry blends use
		/// them directly as weight shares, liquid blends turn them into volume shares first.
		/// </summary>
		public static (List<FertilizerQuantity> FertilizerQuantites,
				List<BlendFertilizerQuantity> BlendFertilizerQuantities) CalculateFertilizerAndBlendQuantities(IBlend blend, Quantity blendQuantity)
		{
			if (!blend.Liquid)
			{
				return CalculateFertilizerAndBlendQuantitiesByWeight(blend, blendQuantity);
			}
			else
			{
				return CalculateFertilizerAndBlendQuantitiesByVolume(blend, blendQuantity);
			}
		}

			/// <summary>
			/// The first list always has six entries in slot order, unused slots included, and the
			/// second has one entry per blend-fertilizer record in enumeration order. Each quantity
			/// is blendQuantity scaled by the stored percentage.
			/// </summary>
			private static (List<FertilizerQuantity> FertilizerQuantites,
				List<BlendFertilizerQuantity> BlendFertilizerQuantities) CalculateFertilizerAndBlendQuantitiesByWeight(IBlend blend, Quantity blendQuantity)
		{
			var fertilizerQuantities = new List<FertilizerQuantity>();
			var blendFertilizerQuantities = new List<BlendFertilizerQuantity>();

			var fertilizer1Percentage = blend.FertilizerPct1;
			var fertilizer2Percentage = blend.FertilizerPct2;
			var fertilizer3Percentage = blend.FertilizerPct3;
			var fertilizer4Percentage = blend.FertilizerPct4;
			var fertilizer5Percentage = blend.FertilizerPct5;
			var fertilizer6Percentage = blend.FertilizerPct6;

			var blendFertilizers = blend.IBlendFertilizers();

			fertilizerQuantities.Add(CalculateSingleFertilizerQuantity(blend.IFertilizer1,
					new Percentage(fertilizer1Percentage), blendQuantity)
				);
			fertilizerQuantities.Add(CalculateSingleFertilizerQuantity(blend.IFertilizer2,
					new Percentage(fertilizer2Percentage), blendQuantity)
				);
			fertilizerQuantities.Add(CalculateSingleFertilizerQuantity(blend.IFertilizer3,
					new Percentage(fertilizer3Percentage), blendQuantity)
				);
			fertilizerQuantities.Add(CalculateSingleFertilizerQuantity(blend.IFertilizer4,
					new Percentage(fertilizer4Percentage), blendQuantity)
				);
			fertilizerQuantities.Add(CalculateSingleFertilizerQuantity(blend.IFertilizer5,
					new Percentage(fertilizer5Percentage), blendQuantity)
				);
			fertilizerQuantities.Add(CalculateSingleFertilizerQuantity(blend.IFertilizer6,
					new Percentage(fertilizer6Percentage), blendQuantity)
				);

			foreach (var blendFert in blendFertilizers)
			{
				blendFertilizerQuantities.Add(CalculateSingleBlendFertilizerQuantity(blendFert, new Percentage(blendFert.BlendPercent), blendQuantity));
			};

			return (fertilizerQuantities, blendFertilizerQuantities);
		}

		private static (List<FertilizerQuantity> FertilizerQuantites, List<BlendFertilizerQuantity> BlendFertilizerQuantities) CalculateFertilizerAndBlendQuantitiesByVolume(IBlend blend, Quantity blendQuantity)
		{
			var fertilizerQuantities = new List<FertilizerQuantity>();
			var blendFertilizerQuantities = new List<BlendFertilizerQuantity>();

			var blendFertilizers = blend.IBlendFertilizers();

			// The helper returns gallons for each fixed slot and their total; blend-fertilizer
			// gallons are summed next so that the overall total covers every component.
			var (fert1GalUS, fert2GalUS, fert3GalUS, fert4GalUS, fert5GalUS, fert6GalUS, totalFertGalUS) = CropRecordsPCL.Reports.CropFertilityPlanReport.BlendFertilizerPercentByVolume.GetFertilizerGallons(blend);

			double totalBlendFertGalUS = 0.0;

			foreach (var blendFert in blendFertilizers)
			{
				var bfGalUS = CropRecordsPCL.Reports.CropFertilityPlanReport.BlendFertilizerPercentByVolume.GetBlendFertilizerGallons(blendFert, blendFert.BlendPercent);
				totalBlendFertGalUS += bfGalUS;
			}
			;
			// Each share is a component's gallons over all gallons, on a 0-100 scale rounded to
			// two decimals, so the shares may not sum to exactly 100; a zero total makes every
			// share 0. Example: 3 and 1 gallons give 75 and 25.
			var totalBlendGalUS = totalFertGalUS + totalBlendFertGalUS;

			// Convert these to percentages by volume				

			var fert1Pct = totalBlendGalUS > 0 ? Math.Round(100 * fert1GalUS / totalBlendGalUS, 2) : 0;
			var fert2Pct = totalBlendGalUS > 0 ? Math.Round(100 * fert2GalUS / totalBlendGalUS, 2) : 0;
			var fert3Pct = totalBlendGalUS > 0 ? Math.Round(100 * fert3GalUS / totalBlendGalUS, 2) : 0;
			var fert4Pct = totalBlendGalUS > 0 ? Math.Round(100 * fert4GalUS / totalBlendGalUS, 2) : 0;
			var fert5Pct = totalBlendGalUS > 0 ? Math.Round(100 * fert5GalUS / totalBlendGalUS, 2) : 0;
			var fert6Pct = totalBlendGalUS > 0 ? Math.Round(100 * fert6GalUS / totalBlendGalUS, 2) : 0;


			fertilizerQuantities.Add(CalculateSingleFertilizerQuantity(blend.IFertilizer1,
					new Percentage(fert1Pct), blendQuantity)
				);
			fertilizerQuantities.Add(CalculateSingleFertilizerQuantity(blend.IFertilizer2,
					new Percentage(fert2Pct), blendQuantity)
				);
			fertilizerQuantities.Add(CalculateSingleFertilizerQuantity(blend.IFertilizer3,
					new Percentage(fert3Pct), blendQuantity)
				);
			fertilizerQuantities.Add(CalculateSingleFertilizerQuantity(blend.IFertilizer4,
					new Percentage(fert4Pct), blendQuantity)
				);
			fertilizerQuantities.Add(CalculateSingleFertilizerQuantity(blend.IFertilizer5,
					new Percentage(fert5Pct), blendQuantity)
				);
			fertilizerQuantities.Add(CalculateSingleFertilizerQuantity(blend.IFertilizer6,
					new Percentage(fert6Pct), blendQuantity)
				);

			// The records are enumerated again and their gallons recomputed, so the sequence must
			// yield the same items in the same order as in the first pass.
			foreach (var blendFert in blendFertilizers)
			{
				var bfGalUS = CropRecordsPCL.Reports.CropFertilityPlanReport.BlendFertilizerPercentByVolume.GetBlendFertilizerGallons(blendFert, blendFert.BlendPercent);
				var bfPct = totalBlendGalUS > 0 ? Math.Round(100 * bfGalUS / totalBlendGalUS, 2) : 0;				

				blendFertilizerQuantities.Add(CalculateSingleBlendFertilizerQuantity(blendFert, new Percentage(bfPct), blendQuantity));

			}
			;

			return (fertilizerQuantities, blendFertilizerQuantities);
		}

		/// <summary>
		/// Scales the whole blend quantity by the share it is given; the by-volume path passes
		/// volume shares here.
		/// </summary>
		private static FertilizerQuantity CalculateSingleFertilizerQuantity(IFertilizerProperties fertilizer, Percentage fertilizerPercentageOfBlendByWeight, Quantity quantity)
		{
			return new FertilizerQuantity
			{
				Fertilizer = fertilizer,
				Quantity = quantity * fertilizerPercentageOfBlendByWeight,
			};
		}

		private static BlendFertilizerQuantity CalculateSingleBlendFertilizerQuantity(IBlendFertilizer blendFertilizer,
			Percentage blendFertilizerPercentageOfBlendByWeight, Quantity quantity)
		{
			return new BlendFertilizerQuantity
			{
				BlendFertilizer = blendFertilizer,
				Quantity = quantity * blendFertilizerPercentageOfBlendByWeight,
			};
		}

		/// <summary>
		/// Same harmonic-mean density as the IBlendProperties overload, built from slot gallons via
		/// GetImperialGallons plus each blend-fertilizer record's own gallons. When every term is
		/// 0, 100 / 0 gives positive infinity in double arithmetic.
		/// </summary>
		public static double LbsPerImperialGallon(this IBlend blend)
		{
			double retval = 0;
			// A null slot adds 0: the extension call still runs, and the IFertilizer cast of null
			// fails.
			retval += blend.IFertilizer1.GetImperialGallons(blend.FertilizerPct1);
			retval += blend.IFertilizer2.GetImperialGallons(blend.FertilizerPct2);
			retval += blend.IFertilizer3.GetImperialGallons(blend.FertilizerPct3);
			retval += blend.IFertilizer4.GetImperialGallons(blend.FertilizerPct4);
			retval += blend.IFertilizer5.GetImperialGallons(blend.FertilizerPct5);
			retval += blend.IFertilizer6.GetImperialGallons(blend.FertilizerPct6);
			var blendFertilizers = blend.IBlendFertilizers();
			if(blendFertilizers != null) {
				foreach(var blendFert in blendFertilizers) {
					retval += blendFert.GetImperialGallons();
				}
			}

			retval = 100 / retval;

			return retval;
		}

		/// <summary>
		/// Returns the gallons taken up by the given pounds, for example 40 lbs at 10 lbs/gal gives
		/// 4. Anything that is not an IFertilizer, and any non-positive amount, gives 0.
		/// </summary>
		private static double GetImperialGallons(this IFertilizerProperties fertilizer, double lbs)
		{
			// if needed, convert IFertilizerProperties to IFertilizer 
			var product = fertilizer as IFertilizer;
			if (product == null) return 0.0;

			var retval = 0.0;
			if (lbs > 0)
			{
				// lbs/imp.gal(fertilizer.LbsPerImperialGallon) is the conversion factor for the fertilizer
				retval = lbs / fertilizer.LbsPerImperialGallon();
			}
			return retval;
		}

	}
}

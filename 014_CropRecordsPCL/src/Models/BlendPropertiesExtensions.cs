/*
 * Extension methods over IBlendProperties that copy a blend to and from its DTO, read its six
 * fixed fertilizer slots (each an ID paired with a percentage) as arrays, a lookup, filtered IDs
 * or a count, pick display units for imperial and metric systems, and derive the blend's density.
 * A slot is unused when its ID is Guid.Empty. The density and count methods also skip slots with a
 * zero or negative percentage, while the array and lookup methods return all six slots. The
 * density and count methods can also take a separate sequence of blend-fertilizer records and
 * count them alongside the fixed slots.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using CropRecordsPCL.Models;
using NodaTime;

namespace CropRecordsPCL.Models
{
	public static class BlendPropertiesExtensions
	{
		public static BlendDto ToDto(this IBlendProperties source)
		{
			return new BlendDto()
			{
				BlendID = source.BlendID,
				ApplicationPeriod = source.ApplicationPeriod,
				ColDescLine1 = source.ColDescLine1,
				ColDescLine2 = source.ColDescLine2,
				DefaultUnits = source.DefaultUnits,
				Description = source.Description,
				FarmID = source.FarmID,
				FertilizerID1 = source.FertilizerID1,
				FertilizerID2 = source.FertilizerID2,
				FertilizerID3 = source.FertilizerID3,
				FertilizerID4 = source.FertilizerID4,
				FertilizerID5 = source.FertilizerID5,
				FertilizerID6 = source.FertilizerID6,
				FertilizerPct1 = source.FertilizerPct1,
				FertilizerPct2 = source.FertilizerPct2,
				FertilizerPct3 = source.FertilizerPct3,
				FertilizerPct4 = source.FertilizerPct4,
				FertilizerPct5 = source.FertilizerPct5,
				FertilizerPct6 = source.FertilizerPct6,
				Liquid = source.Liquid,
				Obsolete = source.Obsolete,
				VRShortName = source.VRShortName,
			};
		}

		/// <summary>
		/// Overwrites the receiver (named source) with dto's values; BlendID is left alone unless
		/// includeId is true, so a record keeps its own ID when edited fields are applied to it.
		/// </summary>
		public static void FromDto(this IBlendProperties source, IBlendProperties dto, bool includeId = false)
		{
			source.ApplicationPeriod = dto.ApplicationPeriod;
			source.ColDescLine1 = dto.ColDescLine1;
			source.ColDescLine2 = dto.ColDescLine2;
			source.DefaultUnits = dto.DefaultUnits;
			source.Description = dto.Description;
			source.FarmID = dto.FarmID;
			source.FertilizerID1 = dto.FertilizerID1;
			source.FertilizerID2 = dto.FertilizerID2;
			source.FertilizerID3 = dto.FertilizerID3;
			source.FertilizerID4 = dto.FertilizerID4;
			source.FertilizerID5 = dto.FertilizerID5;
			source.FertilizerID6 = dto.FertilizerID6;
			source.FertilizerPct1 = dto.FertilizerPct1;
			source.FertilizerPct2 = dto.FertilizerPct2;
			source.FertilizerPct3 = dto.FertilizerPct3;
			source.FertilizerPct4 = dto.FertilizerPct4;
			source.FertilizerPct5 = dto.FertilizerPct5;
			source.FertilizerPct6 = dto.FertilizerPct6;
			source.Liquid = dto.Liquid;
			source.Obsolete = dto.Obsolete;
			source.VRShortName = dto.VRShortName;

			if (includeId)
			{
				source.BlendID = dto.BlendID;
			}
		}

		/// <summary>
		/// Resets all six slots to the unused state: zero percentage and Guid.Empty ID.
		/// </summary>
		public static void ClearFertilizers(this IBlendProperties target)
		{
			target.FertilizerPct1 = 0;
			target.FertilizerPct2 = 0;
			target.FertilizerPct3 = 0;
			target.FertilizerPct4 = 0;
			target.FertilizerPct5 = 0;
			target.FertilizerPct6 = 0;
			target.FertilizerID1 = Guid.Empty;
			target.FertilizerID2 = Guid.Empty;
			target.FertilizerID3 = Guid.Empty;
			target.FertilizerID4 = Guid.Empty;
			target.FertilizerID5 = Guid.Empty;
			target.FertilizerID6 = Guid.Empty;
		}

		/// <summary>
		/// Parallel arrays: index k holds slot k+1, unused slots included, so GetFertilizers()[k]
		/// pairs with GetFertilizerPcts()[k].
		/// </summary>
		public static Guid[] GetFertilizers(this IBlendProperties source) => new[] { source.FertilizerID1, source.FertilizerID2, source.FertilizerID3, source.FertilizerID4, source.FertilizerID5, source.FertilizerID6 };
		public static double[] GetFertilizerPcts(this IBlendProperties source) => new[] { source.FertilizerPct1, source.FertilizerPct2, source.FertilizerPct3, source.FertilizerPct4, source.FertilizerPct5, source.FertilizerPct6 };

		/// <summary>
		/// Keys are set through the indexer, so a repeated ID does not throw and the later slot's
		/// percentage replaces the earlier one; several unused slots collapse onto one Guid.Empty
		/// entry holding the last of their percentages.
		/// </summary>
		public static Dictionary<Guid, double> GetFertilizerPercentageLookUp(this IBlendProperties source) =>
			new Dictionary<Guid, double>
			{
				[source.FertilizerID1] = source.FertilizerPct1,
				[source.FertilizerID2] = source.FertilizerPct2,
				[source.FertilizerID3] = source.FertilizerPct3,
				[source.FertilizerID4] = source.FertilizerPct4,
				[source.FertilizerID5] = source.FertilizerPct5,
				[source.FertilizerID6] = source.FertilizerPct6,
			};

		/// <summary>
		/// Type is the literal string "IBlendProperties" produced by nameof, and the VR short name
		/// becomes the short description.
		/// </summary>
		public static ProductItemDto ToProductItem(this IBlendProperties source) =>
		new ProductItemDto
		{
			Id = source.BlendID,
			Type = nameof(IBlendProperties),
			Label = "Blend",
			Description = source.Description,
			ShortDescription = source.VRShortName
		};

		/// <summary>
		/// Keeps DefaultUnits only when it is in the imperial list and either suits the blend's
		/// form (liquid units for liquid, granular units for dry) or is "lbs/ac Actual N"; anything
		/// else falls back to lbs/ac for dry blends or gal/ac US for liquid ones.
		/// </summary>
		public static string GetImperialUnits(this IBlendProperties source)
		{
			if (SwatConstants.FertilizerUnits.Imperial.Contains(source.DefaultUnits))
			{
				var lbsNSatedAc = source.DefaultUnits == "lbs/ac Actual N";
				var validLiquidUnits = source.Liquid && SwatConstants.FertilizerUnits.Liquid.Contains(source.DefaultUnits);
				var validGranularUnits = !source.Liquid && SwatConstants.FertilizerUnits.Granular.Contains(source.DefaultUnits);
				if (validLiquidUnits || validGranularUnits || lbsNSatedAc)
				{
					return source.DefaultUnits;
				}
			}
			if (!source.Liquid) return "lbs/ac";
			return "gal/ac US";
		}

		/// <summary>
		/// Mirrors GetImperialUnits, except that "lbs/ac Actual N" maps to kg/ha before any list
		/// check and the fallbacks are kg/ha (dry) and L/ha (liquid).
		/// </summary>
		public static string GetMetricUnits(this IBlendProperties source)
		{
			if (source.DefaultUnits == "lbs/ac Actual N")
			{
				return "kg/ha";
			}
			if (SwatConstants.FertilizerUnits.Metric.Contains(source.DefaultUnits))
			{
				var validLiquidUnits = source.Liquid && SwatConstants.FertilizerUnits.Liquid.Contains(source.DefaultUnits);
				var validGranularUnits = !source.Liquid && SwatConstants.FertilizerUnits.Granular.Contains(source.DefaultUnits);
				if (validLiquidUnits || validGranularUnits) return source.DefaultUnits;
			}
			if (!source.Liquid) return "kg/ha";
			return "L/ha";
		}

		/// <summary>
		/// Weighted harmonic mean: each component adds pct / (its lbs per gallon), the gallons
		/// taken up by pct pounds, and 100 over the total gives the density of 100 lbs of blend.
		/// Example: 50% at 10 lbs/gal plus 50% at 12.5 lbs/gal gives 5 + 4 = 9 gallons, so 100 / 9
		/// ≈ 11.11.
		/// </summary>
		public static double LbsPerImperialGallon(
			this IBlendProperties blend,
			Dictionary<Guid, IFertilizerProperties> fertilizerLookup,
			IEnumerable<IBlendFertilizerProperties> blendFertilizers)
		{
			double retval = 0;

			// Unused slots, non-positive percentages, IDs missing from fertilizerLookup and
			// non-positive densities add no volume, so the division here never divides by zero.
			void AddFertilizerGallons(Guid fertilizerId, double pct)
			{
				if (fertilizerId == Guid.Empty || pct <= 0)
					return;
				if (!fertilizerLookup.TryGetValue(fertilizerId, out var fertilizer))
					return;
				double lbsPerGal = fertilizer.LbsPerImperialGallon();
				if (lbsPerGal <= 0)
					return;
				retval += (pct / lbsPerGal);
			}

			AddFertilizerGallons(blend.FertilizerID1, blend.FertilizerPct1);
			AddFertilizerGallons(blend.FertilizerID2, blend.FertilizerPct2);
			AddFertilizerGallons(blend.FertilizerID3, blend.FertilizerPct3);
			AddFertilizerGallons(blend.FertilizerID4, blend.FertilizerPct4);
			AddFertilizerGallons(blend.FertilizerID5, blend.FertilizerPct5);
			AddFertilizerGallons(blend.FertilizerID6, blend.FertilizerPct6);

			if (blendFertilizers != null)
			{
				foreach (var bf in blendFertilizers)
				{
					if (bf.BlendPercent <= 0)
						continue;
					if (bf.GallonsUSPerTonne <= 0)
						continue;
					// Turns the record's US-gallons-per-tonne figure into a density; for example,
					// 200 gives 2204.62 / 200 / 0.8327 ≈ 13.24. Earlier checks skip a record when
					// either of those values is non-positive, so this stays finite.
					double lbsPerGal = 1 / bf.GallonsUSPerTonne * 2204.62 / 0.8327;
					retval += (bf.BlendPercent / lbsPerGal);
				}
			}

			// Returns 0 instead of dividing when nothing contributed volume, for example when
			// every slot is unused.
			if (retval <= 0)
				return 0;
			return (100.0 / retval);
		}

		/// <summary>
		/// The six IDs are read into an array at call time and only the Guid.Empty filter is
		/// deferred. Percentages are ignored, so a slot with an ID but 0% is still returned, unlike
		/// in FertilizerCount.
		/// </summary>
		public static IEnumerable<Guid> GetFertilizerIds(this IBlendProperties blend)
		{
			var ids = new[]
			{
				blend.FertilizerID1, blend.FertilizerID2, blend.FertilizerID3, blend.FertilizerID4, blend.FertilizerID5,
				blend.FertilizerID6
			};
			return ids.Where(id => id != Guid.Empty);
		}

		/// <summary>
		/// Counts fixed slots with a non-empty ID and a positive percentage, plus blend-fertilizer
		/// records with a non-empty BlendFertilizerID and a positive BlendPercent; a null sequence
		/// adds nothing.
		/// </summary>
		public static int FertilizerCount(
			this IBlendProperties blend,
			IEnumerable<IBlendFertilizerProperties> blendFertilizers)
		{
			int count = 0;
			if (blend.FertilizerID1 != Guid.Empty && blend.FertilizerPct1 > 0)
				count++;
			if (blend.FertilizerID2 != Guid.Empty && blend.FertilizerPct2 > 0)
				count++;
			if (blend.FertilizerID3 != Guid.Empty && blend.FertilizerPct3 > 0)
				count++;
			if (blend.FertilizerID4 != Guid.Empty && blend.FertilizerPct4 > 0)
				count++;
			if (blend.FertilizerID5 != Guid.Empty && blend.FertilizerPct5 > 0)
				count++;
			if (blend.FertilizerID6 != Guid.Empty && blend.FertilizerPct6 > 0)
				count++;
			if (blendFertilizers != null)
			{
				count += blendFertilizers.Count(bf =>
					bf.BlendFertilizerID != Guid.Empty && bf.BlendPercent > 0);
			}
			return count;
		}

	}
}

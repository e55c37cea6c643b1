/*
 * Memoizes price lookups so repeated cost calculations fetch each blend price once per crop year
 * and each fertilizer price once per fertilizer, farm, crop year and application period. Entries
 * are never removed, so a price changed after its first fetch is not seen through this instance.
 */
using CropRecordsPCL.Models;
using System;
using System.Collections.Generic;

namespace CropRecordsPCL
{
	public class PricePerQuantityCache
	{
		Dictionary<FertilizerCacheKey, PricePerQuantity> _fertilizerCostPerAcreCache = new Dictionary<FertilizerCacheKey, PricePerQuantity>();
		Dictionary<BlendCacheKey, PricePerQuantity> _blendCostPerAcreCache = new Dictionary<BlendCacheKey, PricePerQuantity>();

		public PricePerQuantity FetchForBlend(IBlend blend, int cropYear)
		{
			var blendKey = new BlendCacheKey(blend.BlendID, cropYear);
			PricePerQuantity pricePerQuantity;
			if (!_blendCostPerAcreCache.TryGetValue(blendKey, out pricePerQuantity))
			{
				pricePerQuantity = blend.IPricePerUnit(cropYear);
				_blendCostPerAcreCache.Add(blendKey, pricePerQuantity);
			}
			return pricePerQuantity;
		}

		public PricePerQuantity FetchForFertilizer(IFertilizer fertilizer, IFarm farm, int cropYear, string applicationPeriod)
		{
			var blendKey = new FertilizerCacheKey(fertilizer.FertilizerID, farm.FarmID, cropYear, applicationPeriod);
			PricePerQuantity pricePerQuantity;
			if (!_fertilizerCostPerAcreCache.TryGetValue(blendKey, out pricePerQuantity))
			{
				pricePerQuantity = fertilizer.PricePerUnit(farm, cropYear, applicationPeriod);
				_fertilizerCostPerAcreCache.Add(blendKey, pricePerQuantity);
			}
			return pricePerQuantity;
		}

		/// <summary>
		/// Records compare by value, so a freshly built key with the same fields finds the stored
		/// entry.
		/// </summary>
		private record FertilizerCacheKey(Guid FertilizerId, Guid FarmId, int CropYear, string ApplicationPeriod);
		private record BlendCacheKey(Guid BlendId, int CropYear);
	}
}

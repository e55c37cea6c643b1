/*
 * Prices blend fertilizers per pound and picks the price record that applies on a given date.
 * GetPriceForBlendFertilizer finds the cheapest current price through
 * GetBestCurrentPriceForFarmAndDate, then converts it with ProductPricePerLb. The date lookup
 * searches the farm's own prices first and falls back to default prices. Gallon-based prices and
 * volume figures rely on LbsPerImperialGallon, which is derived from GallonsUSPerTonne.
 */
using CropRecordsPCL.Helper;

namespace CropRecordsPCL.Models.Fertilizer.BlendFertilizer;

public static class IBlendFertilizer_Manager
{
	/// <summary>
	/// Returns the blend's share of its per-pound price: BlendPercent 25 with 0.40 per lb gives
	/// 0.40 * 0.25 = 0.10. A zero percent, an empty BlendFertilizerID or no price found gives 0.
	/// </summary>
	public static double GetPriceForBlendFertilizer(this IBlendFertilizer blendFertilizer,
		IFarm farm)
	{
		double returnValue = 0;
		if (blendFertilizer.BlendPercent > 0 && blendFertilizer.BlendFertilizerID != Guid.Empty)
		{
			DateTime now = DateTime.UtcNow;
			IProductPrice? price = blendFertilizer.GetBestCurrentPriceForFarmAndDate(farm, now);
			double ratePercentage = blendFertilizer.BlendPercent / 100;
			if (price != null)
			{
				returnValue = blendFertilizer.ProductPricePerLb(price) * ratePercentage;
			}
		}
		return returnValue;
	}

	public static double LbsPerImperialGallon(this IBlendFertilizer blendFertilizer)
	{
		if (blendFertilizer.GallonsUSPerTonne == 0)
		{
			return 0;
		}
		// Divides LbsPerTonne by GallonsUSPerTonne, then by 0.8327. The zero check returns 0
		// instead of an infinite result.
		return 1 / blendFertilizer.GallonsUSPerTonne * UnitConversion.LbsPerTonne / 0.8327;
	}

	public static double GetImperialGallons(this IBlendFertilizer blendFertilizer)
	{
		double returnValue = 0;
		if (blendFertilizer.BlendPercent > 0)
		{
			returnValue = blendFertilizer.BlendPercent / LbsPerImperialGallon(blendFertilizer);
		}
		return returnValue;
	}

	/// <summary>
	/// Uses one fixed date in Year for Spring and another for every other season, then looks up the
	/// price on that date.
	/// </summary>
	public static IProductPrice? GetBestCurrentPriceForFarmAndSeason(
		this IBlendFertilizer blendFertilizer, IFarm farm, int Year, Season season)
	{
		DateTime priceDate = new();
		if (season == Season.Spring)
		{
			priceDate = new DateTime(Year, 5, 15);
		}
		else
		{
			priceDate = new DateTime(Year, 9, 15);
		}
		return blendFertilizer.GetBestCurrentPriceForFarmAndDate(farm, priceDate);
	}

	/// <summary>
	/// Among the farm's prices whose range covers PriceDate, counting both ends, keeps the lowest:
	/// with 3.0 and 2.5 in range it returns 2.5. On a tie the earlier price stays, because the
	/// comparison is strict.
	/// </summary>
	public static IProductPrice? GetBestCurrentPriceForFarmAndDate(this IBlendFertilizer blendFertilizer, IFarm farm,
		DateTime PriceDate)
	{
		List<IProductPrice> prices = blendFertilizer.IGetPricesForFarm(farm.FarmID);
		IProductPrice? returnValue = null;
		{
			bool pickedADefault = false;
			double currentPricePerUnit = 1000000; //$1M per $1 sounds good as a non-breakable maximum 
			foreach (IProductPrice price in prices)
			{
				if (price.DateFrom <= PriceDate
				    && price.DateTo >= PriceDate)
				{
					if (price.Price < currentPricePerUnit)
					{
						currentPricePerUnit = price.Price;
						returnValue = price;
					}

					// Set by any in-range farm price, so the default prices are searched only when
					// none of the farm's prices covers the date.
					pickedADefault = true;
				}
			}
			if (!pickedADefault)

			{
				returnValue = blendFertilizer.GetBestDefaultPriceForDate(PriceDate,farm);
			}
		}
		return returnValue;
	}

	/// <summary>
	/// Runs the same lowest-in-range search over the default prices and returns null when none
	/// covers PriceDate.
	/// </summary>
	public static IProductPrice? GetBestDefaultPriceForDate(this IBlendFertilizer blendFertilizer,
		DateTime PriceDate,
		IFarm farm)
	{
		List<IProductPrice> prices = blendFertilizer.IGetDefaultPrices(farm);
		IProductPrice? returnValue = null;
		double currentPricePerUnit = 1000000; //$1M per $1 sounds good as a non-breakable maximum 
		foreach (IProductPrice price in prices)
		{
			if (price.DateFrom <= PriceDate
			    && price.DateTo >= PriceDate
			    && price.Price < currentPricePerUnit)
			{
				currentPricePerUnit = price.Price;
				returnValue = price;
			}
		}
		return returnValue;
	}

	/// <summary>
	/// Converts a price to dollars per pound according to PriceUnit; any unit other than the four
	/// listed yields 0.
	/// </summary>
	public static double ProductPricePerLb(this IBlendFertilizer blendFertilizer, IProductPrice price)
	{
		double returnValue = 0;
		switch (price.PriceUnit)
		{
			case "$/lb":
				returnValue = price.Price;
				break;
			case "$/tonne":
				returnValue = price.Price / UnitConversion.LbsPerTonne;
				break;
			case "$/gal US":
				// A US-gallon price is multiplied by 1.201, then divided by the same weight per
				// gallon as the imperial case.
				returnValue = price.Price * 1.201 / blendFertilizer.LbsPerImperialGallon();
				break;
			case "$/gal IMP":
				returnValue = price.Price / blendFertilizer.LbsPerImperialGallon();
				break;
		}
		return returnValue;
	}
}

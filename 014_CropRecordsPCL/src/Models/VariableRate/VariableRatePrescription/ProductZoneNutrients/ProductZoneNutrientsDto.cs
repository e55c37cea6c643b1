/*
 * Holds one product's nutrient factors and zone rates, and turns each zone's rate into nutrient
 * quantities. The unit conversion factor comes from NutrientsCalculator once, on first use, and is
 * cached together with its validity flag. Static helpers add up the quantities of several products
 * zone by zone and require every product to have the same number of zones. The extension class
 * exposes those helpers as methods on collections.
 */
namespace CropRecordsPCL.Models.VariableRate.VariableRatePrescription.ProductZoneNutrients;

using CropRecordsPCL.Calculations.Nutrients;
using System;
using System.Collections.Generic;
using System.Linq;
using CropRecordsPCL.Models.Fertilizer.ProductNutrients;

public class ProductZoneNutrientsDto
{
    private const int DefaultZoneCount = 10;
    /// <summary>
    /// Filled on first read of either property below and never reset, so set ProductNutrients and
    /// IsForMetricFarm before reading them.
    /// </summary>
    private (bool, double)? _conversionFactor;
    private double? ProductUnitsFactor => (_conversionFactor ??= NutrientsCalculator.TryGetConversionFactor(ProductNutrients, IsForMetricFarm)).Item2;
    public bool HasValidConversionFactor => (_conversionFactor ??= NutrientsCalculator.TryGetConversionFactor(ProductNutrients, IsForMetricFarm)).Item1;
    public ProductNutrientsDto ProductNutrients { get; set; } = ProductNutrientsDto.Empty();
    /// <summary>
    /// Defaults to ten zones numbered 0 to 9, each with a default ZoneRateDto rate.
    /// </summary>
    public ZoneRateDto[] ZoneRates { get; set; } = Enumerable.Range(0, DefaultZoneCount).Select(i => new ZoneRateDto { Zone = i }).ToArray();
    public string Units => IsForMetricFarm ? ProductNutrients.ProductMetricUnits : ProductNutrients.ProductUnits;
    public bool IsForMetricFarm { get; set; }

    /// <summary>
    /// The cached conversion factor is not copied, so the clone works it out again when it is first
    /// used.
    /// </summary>
    public ProductZoneNutrientsDto Clone()
    {
        return new ProductZoneNutrientsDto
        {
            ProductNutrients = ProductNutrients.Clone(),
            ZoneRates = ZoneRates.Select(zr => zr.Clone()).ToArray(),
            IsForMetricFarm = IsForMetricFarm,
        };
    }

    /// <summary>
    /// Finds the zone by its Zone number, not its array position. An invalid conversion factor
    /// gives a new, empty NutrientsDto. A null factor makes the multiplier null, and 1.0 is used in
    /// its place.
    /// </summary>
    public NutrientsDto CalculateZoneNutrientsQuantity(int zone)
    {
        var zoneData = ZoneRates.FirstOrDefault(x => x.Zone == zone);
        if (zoneData == null)
        {
            throw new IndexOutOfRangeException("Zone does not exist");
        }

        if (!this.HasValidConversionFactor)
        {
            return new NutrientsDto();
        }

        var factors = ProductNutrients.NutrientsFactors;

        // Rate 150 with a factor of 2 gives 150 / 100 × 2 = 3, which then scales every nutrient
        // factor.
        var factorsMultiplier = zoneData.Rate / 100.0 * ProductUnitsFactor;
        return factors.Multiply(factorsMultiplier ?? 1.0).ToDto();
    }

    /// <summary>
    /// Weights rates by area using array position. Rates [100, 200] with areas [1, 3] give 100×1/4
    /// + 200×3/4 = 175. Extra areas still count in the total, so rates [100] with areas [1, 1] give
    /// 50. A zero total area returns 0 before the length check runs.
    /// </summary>
    public double CalculateZoneRateWeightedAverage(double[] zoneAreas)
    {
        double result = 0.0;
        double zoneTotalArea = zoneAreas.Sum();

        if (zoneTotalArea == 0)
        {
            return 0;
        }
        
        if (ZoneRates.Length > zoneAreas.Length)
        {
            throw new ArgumentException("ZoneRates length must be the same or shorter than the zone areas provided");
        }
        
        // calculate weighted average, using product rate
        for (int i = 0; i < ZoneRates.Length; i++)
        {
            result += (ZoneRates[i].Rate * zoneAreas[i]) / zoneTotalArea;
        }

        return result;
    }

    /// <summary>
    /// Returns one entry per ZoneRates item, in array order, each converted to the requested units.
    /// </summary>
    public NutrientsDto[] GetZoneNutrientsQuantities(RatePerAreaUnitOfMeasure? units = null)
    {
        return ZoneRates
            .Select(zr => CalculateZoneNutrientsQuantity(zr.Zone))
            .Select(n => n.AsUnits(units).ToDto()).ToArray();
    }

    public INutrients GetZoneNutrientsQuantityAreaWeightedAverage(double[] zoneAreas, RatePerAreaUnitOfMeasure? units = null)
    {
        return this.GetZoneNutrientsQuantities(units).GetNutrientsAreaWeightedAverage(zoneAreas);
    }

    /// <summary>
    /// For each zone index z, sums every product's quantity for Zone z, so zone numbers must run
    /// from 0 to count−1 or the lookup throws. An empty collection gives a zone length of −1, so
    /// the result is an empty array.
    /// </summary>
    public static INutrients[] GetZoneNutrientQuantitySums(IEnumerable<ProductZoneNutrientsDto> collection, RatePerAreaUnitOfMeasure units)
    {
        var sums = new List<INutrients>();
        var list = collection.ToList();
        int listCount = list.Count;
        int zoneLength = list.GetZoneLength();
        for (int z = 0; z < zoneLength; z++)
        {
            var nutrientsSum = new NutrientsDto();
            sums.Add(nutrientsSum);
            for (int i = 0; i < listCount; i++)
            {
                var item = list[i];
                var zoneNutrients = item.CalculateZoneNutrientsQuantity(z);
                nutrientsSum.SumNutrients(zoneNutrients.AsUnits(units).ToDto());
            }
        }

        return sums.ToArray();
    }

    /// <summary>
    /// Returns −1 for an empty collection. Otherwise it returns the first item's zone count and
    /// throws as soon as any item's count differs.
    /// </summary>
    public static int GetZoneLength(IEnumerable<ProductZoneNutrientsDto> collection)
    {
        int count = -1;
        foreach (var item in collection)
        {
            if (count == -1)
            {
                count = item.ZoneRates.Length;
            }
            else if (item.ZoneRates.Length != count)
            {
                throw new IndexOutOfRangeException("All ProductZoneNutrientsDto must have the same length");
            }
        }

        return count;
    }

    /// <summary>
    /// Builds a placeholder with the given number of zones, numbered from 0, and the default empty
    /// product nutrients.
    /// </summary>
    public static ProductZoneNutrientsDto Empty(int zones = DefaultZoneCount)
    {
        return new ProductZoneNutrientsDto
        {
            ZoneRates = Enumerable.Range(0, zones).Select(i => new ZoneRateDto { Zone = i }).ToArray(),
        };
    }
}

/// <summary>
/// Forwards to the static helpers so they can be called directly on a collection.
/// </summary>
public static class ProductZoneNutrientsDtoExtensions
{
    public static INutrients[] GetZoneNutrientQuantitySums(this IEnumerable<ProductZoneNutrientsDto> collection, RatePerAreaUnitOfMeasure units) => ProductZoneNutrientsDto.GetZoneNutrientQuantitySums(collection, units);
    public static int GetZoneLength(this IEnumerable<ProductZoneNutrientsDto> collection) => ProductZoneNutrientsDto.GetZoneLength(collection);
}

/*
 * Checks unit arithmetic with hand-worked numbers: quantities in mass and volume, nitrogen rates
 * per acre and per hectare, the nitrogen a fertilizer supplies at a rate, the choice between two
 * prices for blends, and a blank ppm reading.
 */
using CropRecordsClientDB;
using CropRecordsPCL;
using CropRecordsPCL.Models;
using CropRecordsPCL.Nutrients;
using CropRecordsPCL.NutrientPPM;

namespace JalmeDor.Tests.Core;

public class UnitConversionTests
{
    [Fact]
    public void QuantitiesInKgAndImperialGallonsConvert()
    {
        // "Kg" and "kg" are treated as the same unit, both when converting and when adding.
        Assert.Equal(5, QuantityWithUnits.ConvertUnits(new QuantityWithUnits { Quantity = 5, Unit = "Kg" }, "kg").Quantity);
        Assert.Equal(7, (new QuantityWithUnits { Quantity = 5, Unit = "Kg" } + new QuantityWithUnits { Quantity = 2, Unit = "kg" }).Quantity);
        // One imperial gallon is 4.54609 L, so 2 gallons is 9.09218 L.
        Assert.Equal(9.09218, QuantityWithUnits.ConvertUnits(new QuantityWithUnits { Quantity = 2, Unit = "gal IMP" }, "L").Quantity, 4);
    }

    [Fact]
    public void ActualNRateGoesToPerHectareAndBack()
    {
        var perHectare = new RatePerArea(100, new LbsPerAcreActualN()).ConvertToAreaUOM(new AreaUOMHectare());

        // A hectare is 2.471054 acres, so 100 lb/ac is 247.1054 lb/ha. Converting back must return
        // 100.
        Assert.Equal(247.1054, perHectare.Rate, 3);
        Assert.Equal(100, perHectare.ConvertToAreaUOM(new AreaUOMAcre()).Rate, 6);
    }

    [Fact]
    public void ActualNRateGivesTheSameNitrogenEachTimeItIsWorkedOut()
    {
        var urea = new Fertilizer(null) { N = 46, DefaultUnits = "lbs/ac" };
        var rate = new RatePerArea(46, new LbsPerAcreActualN());

        // The first result is discarded. The second call must give the same 46 lb of N, so nothing
        // carries over from one call to the next.
        urea.NutrientQuantitySet_AtRate(rate);

        Assert.Equal(46, urea.NutrientQuantitySet_AtRate(rate).GetNutrientQuantity(new Nutrient_N()).Quantity.Value, 6);
    }

    [Fact]
    public void TheCheaperOfTwoPricesInDifferentUnitsIsPreferredForBlends()
    {
        var perTonne = new ProductPriceDto { Price = 300, PriceUnit = "$/tonne" };
        var perLb = new ProductPriceDto { Price = 0.10, PriceUnit = "$/lb" };

        // $300 a tonne is about $0.136 a lb.
        Assert.Same(perLb, ProductPriceExtensions.GetPreferredPriceForBlendCalculation(perTonne, perLb));
    }

    [Fact]
    public void BlankPpmNutrientGivesNoPounds()
    {
        // A blank ppm value yields an empty string rather than a number.
        Assert.Equal("", NutrientWeightPerAcreCalculator.GetNutrientInPoundsFromQuantityAndUnit("", "ppm", 0, 6));
    }
}

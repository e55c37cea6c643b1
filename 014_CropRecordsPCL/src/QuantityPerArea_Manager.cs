/*
 * Fills a QuantityPerArea from a blend, a fertilizer or a planting blend together with its rate.
 * Each entry point works out the nitrogen percentage and a unit string, then BuildQuantityPerArea
 * sets the amount and splits the unit string into an area unit and a quantity unit. Only the
 * Actual N unit strings change the amount, turning pounds of nitrogen into pounds of product.
 */
using System;
using CropRecordsPCL.Models;
using CropRecordsPCL.Nutrients;

namespace CropRecordsPCL;

public static class QuantityPerArea_Manager
{
    /// <summary>
    /// NPKS IS SWAT VALUE... NOT PERCENT WHICH IS LATER Converted...
    /// Eg. 13-3-13-2 IS STORED AS 13,3,13,2 ...  and converted later
    /// </summary>
    public static void FromBlend(this QuantityPerArea quantityPerArea, IBlend blend, double rate,IFertilizer_LazyLoader fertilizerLazyLoader = null)
    {
        // Reads the blend's N figure computed in lbs, passing the optional lazy loader through
        // unchanged.
        var npkTotalPercent = blend.NPKS_Total_PercentDouble(new Lbs(), fertilizerLazyLoader).GetNutrientQuantity(new Nutrient_N()).Quantity.Value;
        BuildQuantityPerArea(quantityPerArea, blend.DefaultUnits, rate, npkTotalPercent);
    }

    public static void FromFertilizer(this QuantityPerArea quantityPerArea, IFertilizer fertilizer, double rate, bool isMetric)
    {
        var npkTotalPercent = fertilizer.ToNpks().N;
        // The metric flag only picks which default unit string is used; the rate itself is not
        // converted.
        var defaultUnits = isMetric ? fertilizer.DefaultUnitsMetric : fertilizer.DefaultUnits;
        BuildQuantityPerArea(quantityPerArea, defaultUnits, rate, npkTotalPercent);
    }
    
    public static void FromFertilizer(this QuantityPerArea quantityPerArea, IFertilizerProperties fertilizer, double rate, bool isMetric)
    {
        // Same steps as the IFertilizer overload, for a fertilizer given by its properties.
        var npkTotalPercent = fertilizer.ToNpks().N;
        var defaultUnits = isMetric ? fertilizer.DefaultUnitsMetric : fertilizer.DefaultUnits;
        BuildQuantityPerArea(quantityPerArea, defaultUnits, rate, npkTotalPercent);
    }
    
    
    public static void FromFertilityCropPlantingBlend(this QuantityPerArea quantityPerArea, IFertilityPlanCropPlantingBlend fertilityPlanCropPlantingBlend, bool isMetric)
    {
        var rate = fertilityPlanCropPlantingBlend.Rate;
        // A non-empty BlendID takes the blend path, which uses the blend's DefaultUnits whatever
        // isMetric says and passes no lazy loader; an empty one uses the planting's fertilizer.
        if (fertilityPlanCropPlantingBlend.IBlend.BlendID != Guid.Empty)
        {
            quantityPerArea.FromBlend(fertilityPlanCropPlantingBlend.IBlend, rate);
        }
        else
        {
            quantityPerArea.FromFertilizer(fertilityPlanCropPlantingBlend.IFertilizer, rate, isMetric);
        }
    }
    
    
    
    
    public static void BuildQuantityPerArea(this QuantityPerArea quantityPerArea, string units, double rate, double n)
    {
        // Starting from the raw rate means every unit except the Actual N ones keeps the rate as
        // given, and an unmatched or differently cased unit string leaves AreaUnit and UnitOf as
        // they were.
        quantityPerArea.Quantity = rate;
        switch (units)
        {
            case "lbs/ac Actual N":
                // n is the N percentage, so 50 lbs/ac actual N at n = 25 gives 200 lbs/ac of
                // product; an n of zero gives infinity, or NaN when the rate is also zero, since
                // double division does not throw.
                quantityPerArea.Quantity = (100 * rate) / n;
                quantityPerArea.AreaUnit = "ac";
                quantityPerArea.UnitOf = "lb";
                break;
            case "lbs/ha Actual N":
                quantityPerArea.Quantity = (100 * rate) / n;
                quantityPerArea.AreaUnit = "ha";
                quantityPerArea.UnitOf = "lb";
                break;
            case "lbs/ac":
            case "lb/ac":
                quantityPerArea.AreaUnit = "ac";
                quantityPerArea.UnitOf = "lb";
                break;
            case "kgs/ha":
            case "kg/ha":
                quantityPerArea.AreaUnit = "ha";
                quantityPerArea.UnitOf = "kg";
                break;
            case "gal/ac US":
                quantityPerArea.AreaUnit = "ac";
                quantityPerArea.UnitOf = "gal US";
                break;
            case "gal/ac IMP":
                quantityPerArea.AreaUnit = "ac";
                quantityPerArea.UnitOf = "gal IMP";
                break;
            case "L/ha":
                quantityPerArea.AreaUnit = "ha";
                quantityPerArea.UnitOf = "L";
                break;
            case "L/ac":
                quantityPerArea.AreaUnit = "ac";
                // Gives "L", the same unit text as L/ha.
                quantityPerArea.UnitOf = "l".ToUpper()  ;
                break;
            case "t/ha":
                quantityPerArea.AreaUnit = "ha";
                quantityPerArea.UnitOf = "t";
                break;
            case "t/ac":
                quantityPerArea.AreaUnit = "ac";
                // Unlike t/ha, which stores "t", the per-acre form is stored as "ton".
                quantityPerArea.UnitOf = "ton";
                break;
            case "lbs/ha":
                quantityPerArea.AreaUnit = "ha";
                quantityPerArea.UnitOf = "lb";
                break;
            case "kg/ac":
                quantityPerArea.AreaUnit = "ac";
                quantityPerArea.UnitOf = "kg";
                break;
            case "gal/ha US":
                quantityPerArea.AreaUnit = "ha";
                quantityPerArea.UnitOf = SwatConstants.FormatGallonUnitTypeToUpperCase("gal us");
                break;
            case "gal/ha IMP":
                quantityPerArea.AreaUnit = "ha";
                quantityPerArea.UnitOf = SwatConstants.FormatGallonUnitTypeToUpperCase("gal imp");
                break;
        }
    }
}

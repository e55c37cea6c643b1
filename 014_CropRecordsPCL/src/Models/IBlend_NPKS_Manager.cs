using CropRecordsPCL.Helper;
using CropRecordsPCL.Models.Fertilizer.BlendFertilizer;
using CropRecordsPCL.Nutrients;
using System.Collections.Generic;

namespace CropRecordsPCL.Models;

/// <summary>
/// Provides extension methods for calculating NPKS nutrients from blend properties.
/// </summary>
public static class IBlend_NPKS_Manager
{
    /// <summary>
    /// Calculates the NPKS (Nitrogen, Phosphorus, Potassium, Sulfur) lbs and percents at a specified application rate.
    /// </summary>
    /// <param name="blend">The blend properties to analyze</param>
    /// <param name="rate">The application rate in the specified rate unit</param>
    /// <param name="rateUnit">The unit for the application rate (for example, "lbs/ac", "kg/ha")</param>
    /// <param name="fertilizerLazyLoader">Optional fertilizer lazy loader for retrieving fertilizer properties</param>
    /// <returns>An <see cref="NPKS_lbsPerAcre"/> instance containing the calculated NPKS in lbs/acre and rate.</returns>
    public static NPKS_lbsPerAcre NPKS_lbsPerAcre_AtRate(this IBlend blend, double rate, string rateUnit, IFertilizer_LazyLoader? fertilizerLazyLoader = null)
    {
        // Starts as the raw rate, so a rate unit other than "kg/ha" or "lbs/ac", or a blend
        // default unit missing from the switch below, passes the rate through unchanged.
        var rateAsLbsAcre = rate;
        if (rateUnit == "kg/ha")
        {
            // The switch is on the blend's own default unit rather than the requested unit, so the
            // factor depends on how the blend is stored, not only on the caller's unit.
            switch (blend.DefaultUnits)
            {
                case "lbs/ac":
                    // 1.12085 is the lbs/ac value of one kg/ha, so 100 kg/ha becomes about 112.1.
                    rateAsLbsAcre = rate * 1.12085;
                    break;

                case "kg/ha":
                    rateAsLbsAcre = rate;
                    break;

                // An Actual N rate counts pounds of nitrogen, so dividing by the N percentage
                // gives product weight. For example, 46 Actual N at 46 percent N gives 100 lbs of
                // product.
                case "lbs/ac Actual N":
                    // First, calculate the blend percentages and determine the N percentage
                    var npkTmp = blend.NPKS_Total_PercentDouble(new Lbs(), fertilizerLazyLoader);
                    // npkTmp.NutrientN / 100) is the standarized N percentage for adjusting LbsPerAcreActualN rate to standard LbsPerAcre rate
                    rateAsLbsAcre = 100 * rate / npkTmp.GetNutrientQuantity(new Nutrient_N()).Quantity!.Value * 1.12085;
                    // The N quantity must be present and non-zero. A null throws, and zero yields
                    // infinity.
                    break;

                case "gal/ac IMP":
                    // LbsPerImperialGallon turns a volume rate into a weight rate before the kg/ha
                    // to lbs/ac factor is applied.
                    rateAsLbsAcre = rate * blend.LbsPerImperialGallon() * 1.12085;
                    break;

                case "gal/ac US":
                    // 0.832674 scales the imperial gallon weight down to a US gallon, about 0.83
                    // of an imperial gallon.
                    rateAsLbsAcre = rate * blend.LbsPerImperialGallon() * 0.832674 * 1.12085;
                    break;

                case "L/ha":
                    // 4.54609 litres make one imperial gallon and 0.453592 kg make one pound, so
                    // this gives pounds per litre scaled by kilograms per pound.
                    rateAsLbsAcre = rate / UnitConversion.L_PER_IMP_GAL * blend.LbsPerImperialGallon() * UnitConversion.KilogramsPerPound;
                    break;

                case "L/ac":
                    rateAsLbsAcre = rate * (blend.LbsPerImperialGallon() / UnitConversion.L_PER_IMP_GAL) * 1.12085;
                    break;

                case "t/ha":
                    // One tonne is 1000 kg, so 2 t/ha becomes 2000.
                    rateAsLbsAcre = rate * 1000;
                    break;
            }
        }
        else if (rateUnit == "lbs/ac")
        {
            switch (blend.DefaultUnits)
            {
                case "lbs/ac":
                    rateAsLbsAcre = rate;
                    break;

                case "kg/ha":
                    // 0.892179 is the inverse of 1.12085, so 100 lbs/ac becomes about 89.2.
                    rateAsLbsAcre = rate * 0.892179;
                    break;

                case "lbs/ac Actual N":
                    // First, calculate the blend percentages and determine the N percentage
                    var npkTmp = blend.NPKS_Total_PercentDouble(new Lbs(), fertilizerLazyLoader);
                    // npkTmp.NutrientN / 100) is the standarized N percentage for adjusting LbsPerAcreActualN rate to standard LbsPerAcre rate
                    rateAsLbsAcre = rate * 100 / npkTmp.GetNutrientQuantity(new Nutrient_N()).Quantity!.Value;
                    break;

                case "gal/ac IMP":
                    rateAsLbsAcre = rate * blend.LbsPerImperialGallon();
                    break;

                case "gal/ac US":
                    rateAsLbsAcre = rate * blend.LbsPerImperialGallon() * 0.832674;
                    break;

                case "L/ha":
                    // 2.47105 acres make one hectare, so a per-hectare volume is spread over that
                    // many acres.
                    rateAsLbsAcre = rate * (blend.LbsPerImperialGallon() / UnitConversion.L_PER_IMP_GAL) / UnitConversion.AC_PER_HA;
                    break;

                case "L/ac":
                    rateAsLbsAcre = rate * (blend.LbsPerImperialGallon() / UnitConversion.L_PER_IMP_GAL);
                    break;

                case "t/ha":
                    // This is 1000 times the lbs/ac to kg/ha factor 0.892179, for tonnes.
                    rateAsLbsAcre = rate * 892.179;
                    break;
            }
        }

        // The percentages are always taken with an unknown weight unit, whichever rate unit was
        // converted above.
        return new NPKS_lbsPerAcre(blend.NPKS_Total_PercentDouble(new UnknownWeightUnit(), fertilizerLazyLoader), rateAsLbsAcre);
    }

    /// <summary>
    /// Calculates the NPKS (Nitrogen, Phosphorus, Potassium, Sulfur) and percents at a specified application rate.
    /// </summary>
    /// <param name="blend">The blend properties to analyze</param>
    /// <param name="ratePerArea">The application rate per area, with its unit of measure</param>
    /// <param name="fertilizerLazyLoader">Optional fertilizer lazy loader for retrieving fertilizer properties</param>
    /// <returns>An <see cref="NutrientQuantitySet"/> instance containing the calculated NPKS and rate.</returns>
    public static NutrientQuantitySet NutrientQuantitySet_AtRate(this IBlend blend, RatePerArea ratePerArea, IFertilizer_LazyLoader? fertilizerLazyLoader = null)
    {
        // Volume-based blends are first converted to a weight rate, because the nutrient scaling
        // below needs a WeightUnit.
        var adjustedratePerArea = RatePerAreaUOMFactory.GetRatePerAreaUOM(blend.DefaultUnits).QuantityUnit is VolumeUnit
            ? blend.ConvertRateToWeightBasedRate(ratePerArea)
            : ratePerArea;

        // If the quantity unit is not a WeightUnit, the "as" cast passes null as the unit.
        var npkTmp = blend.NPKS_Total_PercentDouble(adjustedratePerArea.RatePerAreaUnitOfMeasure.QuantityUnit as WeightUnit, fertilizerLazyLoader);

        // An Actual N rate is turned into a product rate by dividing by the N fraction. For
        // example, 46 at 46 percent N becomes 100. This is done in a local, so the caller's
        // RatePerArea keeps its Rate.
        var rate = adjustedratePerArea.Rate;
        if (adjustedratePerArea.RatePerAreaUnitOfMeasure is LbsPerAcreActualN)
        {
            // npkTmp.NutrientN / 100) is the standardized N percentage for adjusting LbsPerAcreActualN rate to standard LbsPerAcre rate
            rate /= npkTmp.GetNutrientQuantity(new Nutrient_N()).Quantity!.Value / 100.0;
        }

        var rateWeight = new Weight(adjustedratePerArea.RatePerAreaUnitOfMeasure.QuantityUnit as WeightUnit, rate);

        npkTmp.WeightUnit = rateWeight.Unit;
        // The percentages are proportions scaled by 100, so a 100 lbs rate with 46 percent N gives
        // 46.
        npkTmp.MultiplyBy(rate / 100.0);

        return npkTmp;
    }


    /// <summary>
    /// Calculates the total NPKS (Nitrogen, Phosphorus, Potassium, Sulfur) percent for the specified blend properties. Results are expressed as decimal proportions
    /// </summary>
    /// <param name="blend">The blend properties to analyze</param>
    /// <param name="fertilizerLazyLoader">Optional fertilizer lazy loader for retrieving fertilizer properties</param>
    /// <returns>An <see cref="NutrientQuantitySet"/> instance containing the calculated NPKS in as percent.</returns>
    public static NutrientQuantitySet NPKS_Total_PercentDouble(this IBlend blend, WeightUnit weightUnit, IFertilizer_LazyLoader? fertilizerLazyLoader = null)
    {
        // Unused fertilizer slots add an empty set, so null slots contribute nothing to the total.
        NutrientQuantitySet npks = new NutrientQuantitySet(weightUnit);

        // When a loader is given, fertilizers are looked up by ID and the blend's own IFertilizer
        // references are ignored.
        if (fertilizerLazyLoader != null)
        {
            npks.AddNutrientQuantitySet(GetNPKSForFertilizerDouble(fertilizerLazyLoader.GetByID(blend.FertilizerID1), blend.FertilizerPct1));
            npks.AddNutrientQuantitySet(GetNPKSForFertilizerDouble(fertilizerLazyLoader.GetByID(blend.FertilizerID2), blend.FertilizerPct2));
            npks.AddNutrientQuantitySet(GetNPKSForFertilizerDouble(fertilizerLazyLoader.GetByID(blend.FertilizerID3), blend.FertilizerPct3));
            npks.AddNutrientQuantitySet(GetNPKSForFertilizerDouble(fertilizerLazyLoader.GetByID(blend.FertilizerID4), blend.FertilizerPct4));
            npks.AddNutrientQuantitySet(GetNPKSForFertilizerDouble(fertilizerLazyLoader.GetByID(blend.FertilizerID5), blend.FertilizerPct5));
            npks.AddNutrientQuantitySet(GetNPKSForFertilizerDouble(fertilizerLazyLoader.GetByID(blend.FertilizerID6), blend.FertilizerPct6));
        }
        else
        {
            npks.AddNutrientQuantitySet(GetNPKSForFertilizerDouble(blend.IFertilizer1, blend.FertilizerPct1));
            npks.AddNutrientQuantitySet(GetNPKSForFertilizerDouble(blend.IFertilizer2, blend.FertilizerPct2));
            npks.AddNutrientQuantitySet(GetNPKSForFertilizerDouble(blend.IFertilizer3, blend.FertilizerPct3));
            npks.AddNutrientQuantitySet(GetNPKSForFertilizerDouble(blend.IFertilizer4, blend.FertilizerPct4));
            npks.AddNutrientQuantitySet(GetNPKSForFertilizerDouble(blend.IFertilizer5, blend.FertilizerPct5));
            npks.AddNutrientQuantitySet(GetNPKSForFertilizerDouble(blend.IFertilizer6, blend.FertilizerPct6));
        }
        // Child blend fertilizers are added on top of the six fixed slots, and each uses its own
        // BlendPercent.
        List<IBlendFertilizer>? blendChildren = blend.IBlendFertilizers();
        if (blendChildren != null)
        {
            foreach (var blendFertilizer in blendChildren)
            {
                npks.AddNutrientQuantitySet(GetNPKSForBlendFertilizerDouble(blendFertilizer));
            }
        }
        // Each slot is fertilizer percent times blend percent, so dividing by 100 leaves a
        // percent. For example, 46 times 50 becomes 23.
        npks.MultiplyBy(0.01);
        return npks;
    }

    /// <summary>
    /// This sums only the six fixed slots and never the child blend fertilizers, unlike
    /// NPKS_Total_PercentDouble.
    /// </summary>
    public static SolverNutrients SolverNutrients_Total_PercentDouble(this IBlend blend, IFertilizer_LazyLoader? fertilizerLazyLoader = null)
    {
        SolverNutrients solverNutrients = new SolverNutrients();
        if (fertilizerLazyLoader != null)
        {
            solverNutrients += GetSolverNutrientsForFertilizerDouble(fertilizerLazyLoader.GetByID(blend.FertilizerID1), blend.FertilizerPct1);
            solverNutrients += GetSolverNutrientsForFertilizerDouble(fertilizerLazyLoader.GetByID(blend.FertilizerID2), blend.FertilizerPct2);
            solverNutrients += GetSolverNutrientsForFertilizerDouble(fertilizerLazyLoader.GetByID(blend.FertilizerID3), blend.FertilizerPct3);
            solverNutrients += GetSolverNutrientsForFertilizerDouble(fertilizerLazyLoader.GetByID(blend.FertilizerID4), blend.FertilizerPct4);
            solverNutrients += GetSolverNutrientsForFertilizerDouble(fertilizerLazyLoader.GetByID(blend.FertilizerID5), blend.FertilizerPct5);
            solverNutrients += GetSolverNutrientsForFertilizerDouble(fertilizerLazyLoader.GetByID(blend.FertilizerID6), blend.FertilizerPct6);
        }
        else
        {
            solverNutrients += GetSolverNutrientsForFertilizerDouble(blend.IFertilizer1, blend.FertilizerPct1);
            solverNutrients += GetSolverNutrientsForFertilizerDouble(blend.IFertilizer2, blend.FertilizerPct2);
            solverNutrients += GetSolverNutrientsForFertilizerDouble(blend.IFertilizer3, blend.FertilizerPct3);
            solverNutrients += GetSolverNutrientsForFertilizerDouble(blend.IFertilizer4, blend.FertilizerPct4);
            solverNutrients += GetSolverNutrientsForFertilizerDouble(blend.IFertilizer5, blend.FertilizerPct5);
            solverNutrients += GetSolverNutrientsForFertilizerDouble(blend.IFertilizer6, blend.FertilizerPct6);
        }
        // This has the same percent-times-percent scaling as the NutrientQuantitySet total.
        solverNutrients *= 0.01;
        return solverNutrients;
    }

    /// <summary>
    /// Converts the specified <see cref="IFertilizer"/> properties to <see cref="NutrientQuantitySet"/> instance with the specified percent applied.
    /// </summary>
    /// <param name="fertilizer">The fertilizer properties to convert</param>
    /// <param name="percent">The percent to apply to the fertilizer properties</param>
    /// <returns>A <see cref="NutrientQuantitySet"/> instance containing the adjusted nutritional values based on the specified percentage.</returns>
    private static NutrientQuantitySet GetNPKSForFertilizerDouble(IFertilizer? fertilizer, double percent)
    {
        if (fertilizer == null)
        {
            return new NutrientQuantitySet(new UnknownWeightUnit());
        }
        NutrientQuantitySet npks = NutrientQuantitySetFromNPKS_Percent.ToNutrientQuantitySet(fertilizer.ToNpks());
        npks.MultiplyBy(percent);
        return npks;
    }
    /// <summary>
    /// Converts the specified <see cref="IFertilizer"/> properties to <see cref="SolverNutrients"/> instance with the specified percent applied.
    /// </summary>
    /// <param name="fertilizer">The fertilizer properties to convert</param>
    /// <param name="percent">The percent to apply to the fertilizer properties</param>
    /// <returns>A <see cref="SolverNutrients"/> instance containing the adjusted nutritional values based on the specified percentage.</returns>
    private static SolverNutrients GetSolverNutrientsForFertilizerDouble(IFertilizer? fertilizer, double percent)
    {
        SolverNutrients solverNutrients = new SolverNutrients();
        if (fertilizer == null)
        {
            return solverNutrients;
        }
        solverNutrients += new SolverNutrients(fertilizer.ToNpks()) * percent;
        return solverNutrients;
    }

    /// <summary>
    /// Converts the specified <see cref="IBlendFertilizer"/> properties to <see cref="NutrientQuantitySet"/> instance with the specified percent applied.
    /// </summary>
    /// <param name="blendFertilizer">The blend fertilizer properties to convert</param>
    /// <returns>A <see cref="NutrientQuantitySet"/> instance containing the adjusted nutritional values based on the specified percentage.</returns>
    private static NutrientQuantitySet GetNPKSForBlendFertilizerDouble(IBlendFertilizer blendFertilizer)
    {
        NutrientQuantitySet npks = IBlendFertilizerToNutrientQuantitySetConverter.ConvertToNutrientQuantitySet(blendFertilizer);
        npks.MultiplyBy(blendFertilizer.BlendPercent);
        return npks;
    }

    /// <summary>
    /// Calculates the total NPKS (Nitrogen, Phosphorus, Potassium, Sulfur) percents for the specified blend properties.
    /// Results are expressed as decimal proportions (for example, 0.46 for 46 percent).
    /// </summary>
    /// <param name="blend">The blend properties to analyze</param>
    /// <param name="fertilizerLazyLoader">Optional fertilizer lazy loader for retrieving fertilizer properties</param>
    /// <returns>An <see cref="NPKS_Percent"/> instance containing the calculated NPKS in percent.</returns>
    public static NPKS_Percent NPKS_Total_Percent(this IBlend blend, IFertilizer_LazyLoader? fertilizerLazyLoader = null)
    {
        NPKS_Percent npks = new NPKS_Percent();

        if (fertilizerLazyLoader != null)
        {
            npks += GetNPKSForFertilizer(fertilizerLazyLoader.GetByID(blend.FertilizerID1), blend.FertilizerPct1);
            npks += GetNPKSForFertilizer(fertilizerLazyLoader.GetByID(blend.FertilizerID2), blend.FertilizerPct2);
            npks += GetNPKSForFertilizer(fertilizerLazyLoader.GetByID(blend.FertilizerID3), blend.FertilizerPct3);
            npks += GetNPKSForFertilizer(fertilizerLazyLoader.GetByID(blend.FertilizerID4), blend.FertilizerPct4);
            npks += GetNPKSForFertilizer(fertilizerLazyLoader.GetByID(blend.FertilizerID5), blend.FertilizerPct5);
            npks += GetNPKSForFertilizer(fertilizerLazyLoader.GetByID(blend.FertilizerID6), blend.FertilizerPct6);
        }
        else
        {
            npks += GetNPKSForFertilizer(blend.IFertilizer1, blend.FertilizerPct1);
            npks += GetNPKSForFertilizer(blend.IFertilizer2, blend.FertilizerPct2);
            npks += GetNPKSForFertilizer(blend.IFertilizer3, blend.FertilizerPct3);
            npks += GetNPKSForFertilizer(blend.IFertilizer4, blend.FertilizerPct4);
            npks += GetNPKSForFertilizer(blend.IFertilizer5, blend.FertilizerPct5);
            npks += GetNPKSForFertilizer(blend.IFertilizer6, blend.FertilizerPct6);
        }

        // This leaves child blend fertilizers out as well, like the solver total.
        npks *= 0.01;

        return npks;
    }


    /// <summary>
    /// Converts the specified <see cref="IFertilizer"/> properties to <see cref="NPKS_Percent"/> instance with the specified percent applied.
    /// </summary>
    /// <param name="fertilizer">The fertilizer properties to convert</param>
    /// <param name="percent">The percent to apply to the fertilizer properties</param>
    /// <returns>An <see cref="NPKS_Percent"/> instance containing the adjusted nutrient values based on the specified percentage.</returns>
    private static NPKS_Percent GetNPKSForFertilizer(IFertilizer? fertilizer, double percent)
    {
        NPKS_Percent npks = new NPKS_Percent();

        if (fertilizer == null)
        {
            return npks;
        }

        npks += (fertilizer.ToNpks() * percent);

        return npks;
    }
}

/*
 * Splits one composite sample value into separate values for the landforms it covers. Each
 * landform tag maps to a slope position from 0 to 1, and the nutrient name selects a pair of
 * multipliers. A landform's factor is the straight-line blend of that pair at its position.
 * Disaggregate divides each factor by the mean factor, so the results average back to the
 * composite. GetAdjustmentFactor returns the same ratio for one landform, and AdjustValue applies
 * a factor to a numeric string.
 */
namespace JalmeDor.Core.GIS.Disaggregation;

/// <summary>
/// Splits a composite sample value across the landforms it was taken from,
/// weighting each landform by its position along the catena.
/// </summary>
public static class CatenaDisaggregator
{
    /// <summary>
    /// Tags missing from this table are placed at 0.5 by GetCatenaPosition.
    /// </summary>
    private static readonly Dictionary<string, double> CatenaPosition = new()
    {
        ["LCR"] = 0.0, ["DSH"] = 0.1, ["UDE"] = 0.15, ["BSL"] = 0.25,
        ["DBS"] = 0.3, ["CBS"] = 0.35, ["TER"] = 0.45, ["SAD"] = 0.5,
        ["MDE"] = 0.55, ["FSL"] = 0.6, ["TSL"] = 0.65, ["FAN"] = 0.75,
        ["LSM"] = 0.8, ["LLS"] = 0.85, ["DEP"] = 1.0
    };

    /// <summary>
    /// UpperMultiplier applies at position 0 and LowerMultiplier at position 1. PH is the only
    /// profile where upper exceeds lower, so its factor falls with position.
    /// </summary>
    private readonly record struct NutrientProfile(double UpperMultiplier, double LowerMultiplier);

    /// <summary>
    /// Keys must match the names produced by the switch in GetNutrientProfile.
    /// </summary>
    private static readonly Dictionary<string, NutrientProfile> NutrientProfiles = new()
    {
        ["N"] = new NutrientProfile(0.85, 1.15),
        ["P"] = new NutrientProfile(0.9, 1.1),
        ["K"] = new NutrientProfile(0.88, 1.12),
        ["S"] = new NutrientProfile(0.85, 1.15),
        ["OM"] = new NutrientProfile(0.75, 1.25),
        ["PH"] = new NutrientProfile(1.02, 0.98),
        ["CEC"] = new NutrientProfile(0.85, 1.15),
        ["SALINITY"] = new NutrientProfile(0.7, 1.3),
        ["DEFAULT"] = new NutrientProfile(0.95, 1.05)
    };

    public static double[] Disaggregate(double compositeValue, string[] landforms, string nutrient)
    {
        if (landforms.Length == 0)
            return Array.Empty<double>();

        if (landforms.Length == 1)
            return new[] { compositeValue };

        var profile = GetNutrientProfile(nutrient);
        var adjustmentFactors = new double[landforms.Length];

        for (int i = 0; i < landforms.Length; i++)
        {
            double position = GetCatenaPosition(landforms[i]);
            adjustmentFactors[i] = CalculateAdjustment(position, profile);
        }

        // Every multiplier is positive, so avgFactor is never zero. For example, N with LCR and
        // DEP gives factors 0.85 and 1.15 and a mean of 1.0, so the outputs are 0.85 and 1.15
        // times the composite.
        double avgFactor = adjustmentFactors.Average();
        var adjustedValues = new double[landforms.Length];

        for (int i = 0; i < landforms.Length; i++)
            adjustedValues[i] = compositeValue * adjustmentFactors[i] / avgFactor;

        return adjustedValues;
    }

    public static Dictionary<string, double> DisaggregateByLandform(
        double compositeValue, string[] landforms, string nutrient)
    {
        var adjusted = Disaggregate(compositeValue, landforms, nutrient);
        var result = new Dictionary<string, double>();

        for (int i = 0; i < landforms.Length; i++)
        {
            var tag = landforms[i];
            // Repeated tags get the same position and factor, so averaging leaves the stored value
            // unchanged.
            if (result.ContainsKey(tag))
                result[tag] = (result[tag] + adjusted[i]) / 2.0;
            else
                result[tag] = adjusted[i];
        }

        return result;
    }

    private static double GetCatenaPosition(string landform)
    {
        return CatenaPosition.TryGetValue(landform, out var position) ? position : 0.5;
    }

    private static NutrientProfile GetNutrientProfile(string nutrient)
    {
        // Upper-casing first makes the alias match case-insensitive.
        var key = nutrient.ToUpperInvariant() switch
        {
            "N1" or "NO3" or "NITROGEN" or "TOTAL_N" or "N" => "N",
            "P_OLSEN" or "P_BRAY" or "PHOSPHORUS" or "P_CONSOLIDATED" or "P" => "P",
            "POTASSIUM" or "K" => "K",
            "SULPHUR" or "SULFUR" or "S" => "S",
            "OM" or "ORGANIC_MATTER" or "OMPERCENT" => "OM",
            "PH" => "PH",
            "CEC" => "CEC",
            "EC" or "SALINITY" => "SALINITY",
            _ => "DEFAULT"
        };

        return NutrientProfiles.TryGetValue(key, out var p) ? p : NutrientProfiles["DEFAULT"];
    }

    private static double CalculateAdjustment(double catenaPosition, NutrientProfile profile)
    {
        // For example, OM at TER (0.45) gives 0.75 + 0.5 × 0.45 = 0.975.
        return profile.UpperMultiplier + (profile.LowerMultiplier - profile.UpperMultiplier) * catenaPosition;
    }

    public static double GetAdjustmentFactor(string pointLandform, string[] allLandformsInComposite, string nutrient)
    {
        // This mirrors Disaggregate's single-landform case. pointLandform need not appear in the
        // array.
        if (allLandformsInComposite.Length <= 1) return 1.0;

        var profile = GetNutrientProfile(nutrient);
        double pointPosition = GetCatenaPosition(pointLandform);
        double raw = CalculateAdjustment(pointPosition, profile);

        double sumRaw = 0.0;
        foreach (var landform in allLandformsInComposite)
        {
            double pos = GetCatenaPosition(landform);
            sumRaw += CalculateAdjustment(pos, profile);
        }
        double avgRaw = sumRaw / allLandformsInComposite.Length;

        // This is the ratio Disaggregate applies, so the composite times this factor equals that
        // landform's disaggregated value.
        return raw / avgRaw;
    }

    public static string AdjustValue(string value, double factor)
    {
        // Blank or unparseable text is returned as is. Parsing uses the current culture, and the
        // result is printed with two decimals.
        if (string.IsNullOrWhiteSpace(value) || !double.TryParse(value, out double d))
            return value;

        return (d * factor).ToString("F2");
    }
}

using ValueOf;

namespace CropRecordsPCL.WaterModel;

/// <summary>
/// Stress factor from salinity. It is capped at 1 and has no lower bound in this code.
/// </summary>
public class StressFactorFromSalinity_Ks_Salinity : ValueOf<double, StressFactorFromSalinity_Ks_Salinity>
{
    /// <summary>
    /// Using the equation Ks_Salinity = 1 - {a / (b * 100)} * (ECe - ECe_Threshold)
    /// </summary>
    /// <param name="eCe_Assumed_EC_of_soil_water__dS_per_m">ECe. Assumed EC of soil water, dS per meter</param>
    /// <param name="eCe_Threshold__dS_per_m">ECe_Threshold. For Midwest was B6</param>
    public static StressFactorFromSalinity_Ks_Salinity Calculate(double eCe_Assumed_EC_of_soil_water__dS_per_m, double eCe_Threshold__dS_per_m)
    {
        double Ks_Sal_a = 0.6; // a in the equation Ks_Salinity = 1 - {a / (b * 100)} * (ECe - ECe_Threshold).
        double Ks_Sal_b = 5.0; // b in the equation Ks_Salinity = 1 - {a / (b * 100)} * (ECe - ECe_Threshold).

        double ECe = eCe_Assumed_EC_of_soil_water__dS_per_m;
        double ECe_Threshold = eCe_Threshold__dS_per_m;

        // When ECe is below the threshold the formula exceeds 1, so the result is clamped to 1.
        // Example: ECe 8, threshold 3 gives a slope of 0.6/500 = 0.0012, and 1 - 0.0012*5 = 0.994.
        if (1 - (Ks_Sal_a / (Ks_Sal_b * 100)) * (ECe - ECe_Threshold) > 1)
        {
            return StressFactorFromSalinity_Ks_Salinity.From(1);
        }

        return StressFactorFromSalinity_Ks_Salinity.From(1 - (Ks_Sal_a / (Ks_Sal_b * 100)) * (ECe - ECe_Threshold));
    }
}

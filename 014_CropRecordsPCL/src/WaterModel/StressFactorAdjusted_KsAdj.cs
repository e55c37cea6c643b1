using ValueOf;

namespace CropRecordsPCL.WaterModel;

/// <summary>
/// The combined stress factor. Example: Ks 0.8 times Ks_Salinity 0.9 gives KsAdj 0.72.
/// </summary>
public class StressFactorAdjusted_KsAdj : ValueOf<double, StressFactorAdjusted_KsAdj>
{
    /// <summary>
    /// Using the equation KsAdj = Ks * Ks_Salinity
    /// </summary>
    /// <param name="ks">Stress factor from water. Actual Transpiration = Ks * T_max</param>
    /// <param name="ksSalinity">Stress factor from salinity. Actual Transpiration = Ks_Salinity * T_max.
    /// Note, Ks is multiplied by T_Max which is Transpiration Maximum</param>
    public static StressFactorAdjusted_KsAdj Calculate(StressFactorFromWater_Ks ks, StressFactorFromSalinity_Ks_Salinity ksSalinity)
    {
        return StressFactorAdjusted_KsAdj.From(ks.Value * ksSalinity.Value);
    }
}

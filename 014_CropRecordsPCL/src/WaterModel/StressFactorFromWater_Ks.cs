/*
 * Typed double for water stress Ks; StressFactorAdjusted_KsAdj multiplies it by the salinity
 * factor.
 */
using ValueOf;

namespace CropRecordsPCL.WaterModel;

public class StressFactorFromWater_Ks : ValueOf<double, StressFactorFromWater_Ks>
{
}

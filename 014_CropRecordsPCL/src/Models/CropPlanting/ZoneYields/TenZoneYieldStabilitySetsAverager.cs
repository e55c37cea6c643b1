/*
 * Averages stability sets zone by zone as an unweighted mean: it sums every set's ten zones into a
 * new zeroed set, then divides each zone by the number of sets.
 */
namespace CropRecordsPCL.Models.CropPlanting.ZoneYields;

public static class TenZoneYieldStabilitySetsAverager
{
    public static TenZoneYieldStabilitySet CalculateAverage(this List<TenZoneYieldStabilitySet> tenZoneYieldStabilitySets)
    {
        var averagedResults = new TenZoneYieldStabilitySet();
        // Accumulate
        foreach (var tenZoneYieldStabilitySet in tenZoneYieldStabilitySets)
        {
            for (int i = 1; i <= tenZoneYieldStabilitySet.Length(); i++)
            {
                averagedResults[i] += tenZoneYieldStabilitySet[i];
            }
        }
        
        // Average
        for (int i = 1; i <= averagedResults.Length(); i++)
        {
            // For an empty list the count is 0, so every zone becomes 0/0, which is NaN.
            averagedResults[i] = averagedResults[i] / tenZoneYieldStabilitySets.Count;
        }
        
        return averagedResults;
    }
}

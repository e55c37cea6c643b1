/*
 * Reduces a MultiYearStabilityStats to a summary by averaging each of zones 1 to 10 across every
 * year. The two averages are stability and yield percent of field average. Both use the same rule:
 * a year without an entry for the zone is skipped rather than counted as zero. A zone with no
 * entry in any year gets 0.
 */
using CropRecordsPCL.Models.CropPlanting.ZoneYields;
using System.Linq;

namespace CropRecordsPCL.Models.YieldPotentialProgram.YPPAutoGenerators.MultiYearStability;
public static class MultiYearStabilityStatsSummaryCalculator
{
    public static MultiYearStabilityStatsSummary CalculateSummary(this MultiYearStabilityStats multiYearStabilityStats)
    {
        var retval = new MultiYearStabilityStatsSummary();

        for (int z = 1; z <= 10; z++)
        {
            // Zone numbers 1 to 10 are used directly as set indexes, so each set is filled for
            // exactly those ten zones.
            retval.TenZoneStabilitySet[z] = CalculateStabilityForSingleZone(multiYearStabilityStats, z);
            retval.TenZoneYieldPercentOfFieldAverageSet[z] = CalculateYieldPercentOfFieldAverageForSingleZone(multiYearStabilityStats, z);
        }

        return retval;
    }

    private static double CalculateStabilityForSingleZone(MultiYearStabilityStats multiYearStabilityStats, int zone)
    {
        double totalStability = 0;
        int count = 0;
        foreach (var year in multiYearStabilityStats.Stats)
        {
            // The zone is matched by its string form. If a year lists the same zone twice, only
            // the first entry is used.
            var stabilityForSingleZone = year.StabilityForZones.FirstOrDefault(t => t.ZoneNumber == zone.ToString());
            if (stabilityForSingleZone is not null)
            {
                totalStability += stabilityForSingleZone.Stability;
                count++;
            }
        }

        if (count == 0)
        {
            return 0;
        }

        // For example, stabilities of 150 and 170 from two years give 160. A third year with no
        // entry for this zone leaves that result unchanged.
        return totalStability / count;
    }

    private static double CalculateYieldPercentOfFieldAverageForSingleZone(MultiYearStabilityStats multiYearStabilityStats, int zone)
    {
        double totalYieldPercentOfFieldAverage = 0;
        int count = 0;
        foreach (var year in multiYearStabilityStats.Stats)
        {
            // This uses the same zone lookup as the stability average, so both averages are taken
            // over the same set of years for each zone.
            var stabilityForSingleZone = year.StabilityForZones.FirstOrDefault(t => t.ZoneNumber == zone.ToString());
            if (stabilityForSingleZone is not null)
            {
                totalYieldPercentOfFieldAverage += stabilityForSingleZone.YieldPercentOfFieldAverage;
                count++;
            }
        }

        if (count == 0)
        {
            return 0;
        }
        return totalYieldPercentOfFieldAverage / count;
    }
}

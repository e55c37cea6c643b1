/*
 * Spreads ten per-zone target yields over the 255 colour indexes of a zone map. Zones 1 and 10 are
 * first set flat over their index ranges. Straight lines are then drawn between the mean indexes
 * of each neighbouring zone pair. These lines overwrite the parts of zones 1 and 10 that lie
 * between their means. Indexes outside every filled range stay 0.
 */
using CropRecordsPCL.GIS.SurferGrid;
using CropRecordsPCL.GIS.TargetYield;

namespace CropRecordsPCL.GIS.SwatMaps;

public static class TargetYield0To254Calculator
{
    public static TargetYield0to254 InterpolateToTargetYield0to254(this TargetYieldByZone targetYieldByZone, GridRasterZoneStatistics gridRasterZoneStatistics) //assume yields are already fitted to 0.0 to 1.0 range
    {
        var targetYield0To254 = new TargetYield0to254();

        // The edge zones must be filled before the pair loop: the loop overwrites zone 1 from its
        // mean upward and zone 10 up to its mean, leaving only the outer halves flat.
        targetYield0To254.FillZoneWithTargetYieldForThatZone(targetYieldByZone, gridRasterZoneStatistics, 1);
        targetYield0To254.FillZoneWithTargetYieldForThatZone(targetYieldByZone, gridRasterZoneStatistics, 10);

        // Nine pairs from 1-2 to 9-10 share endpoints at each inner zone's mean index, so the
        // lines join without gaps.
        for (int i = 1; i <= 9; i++)
        {
            targetYield0To254.InterpolateBetweenMediansOfTwoZones(i, i + 1, targetYieldByZone[i], targetYieldByZone[i+1], gridRasterZoneStatistics);
        }

        return targetYield0To254;
    }

    private static void FillZoneWithTargetYieldForThatZone(this TargetYield0to254 targetYield0to254, TargetYieldByZone targetYieldByZone, GridRasterZoneStatistics gridRasterZoneStatistics, int zoneNumber)
    {
        var stats = gridRasterZoneStatistics.GetGridRasterZoneStatisticsZoneForSwatZone(zoneNumber);
        int minIndex = stats.MinIndex;
        int maxIndex = stats.MaxIndex;
        // A zone covering one index or none is skipped, so its slots keep whatever they held.
        if (minIndex >= maxIndex)
        {
            return;
        }

        for (int i = minIndex; i <= maxIndex; i++)
        {
            targetYield0to254[i] = targetYieldByZone[zoneNumber];
        }
    }

    private static void InterpolateBetweenMediansOfTwoZones(this TargetYield0to254 targetYield0to254,
        int zoneA, int zoneB,
        double zoneAValue, double zoneBValue,
        GridRasterZoneStatistics gridRasterZoneStatistics)
    {
        // formula for linear equation between points (x1,y1) and (x2,y2) is:
        // y = (y1-y2)/(x1-x2)*(x-x2) + y2

        var gridRasterStatisticsOfSwatZone1 = gridRasterZoneStatistics.GetGridRasterZoneStatisticsZoneForSwatZone(zoneA);
        var gridRasterStatisticsOfSwatZone2 = gridRasterZoneStatistics.GetGridRasterZoneStatisticsZoneForSwatZone(zoneB);
        double meanIndexForSwatZone1 = gridRasterStatisticsOfSwatZone1.Mean;
        double meanIndexForSwatZone2 = gridRasterStatisticsOfSwatZone2.Mean;

        // The range is rounded inward: means 20.5 and 33.2 fill indexes 21 through 33.
        int StartingIndexToFill = Convert.ToInt32(Math.Ceiling(meanIndexForSwatZone1));
        int EndingIndexToFill = Convert.ToInt32(Math.Floor(meanIndexForSwatZone2));

        // Pairs whose rounded means do not leave at least two indexes are skipped. This also
        // guards the slope below against a zero or negative divisor.
        if (EndingIndexToFill <= StartingIndexToFill)
        {
            return;
        }
        var Slope = (zoneBValue - zoneAValue) / (meanIndexForSwatZone2 - meanIndexForSwatZone1);

        for (int colorIndex = StartingIndexToFill; colorIndex <= EndingIndexToFill; colorIndex++)
        {
            // With means 20.5 and 33.2 and yields 0.4 and 0.6, the slope is about 0.01575. Index
            // 21 gets about 0.4079 and index 33 about 0.5969.
            double interpolatedYield = GetYValue(colorIndex, Slope, meanIndexForSwatZone1, zoneAValue);
            targetYield0to254[colorIndex] = interpolatedYield;
        }
    }

    private static double GetYValue(double x, double slope, double minX, double minY)
    {
        return slope * (x - minX) + minY;
    }    
}

/*
 * Spreads ten per-zone nutrient values over the 255 colour indexes of a zone map. Zones 1 and 10
 * are first filled flat across their index ranges. Then each pair of neighbouring zones is joined
 * by a straight line between their mean indexes. Where a line passes through part of zone 1 or
 * zone 10, it overwrites the flat value. Zone index ranges and means come from the raster
 * statistics.
 */
using CropRecordsPCL.GIS.SurferGrid;
using CropRecordsPCL.GIS.TargetYield;
using CropRecordsPCL.Nutrients;

namespace CropRecordsPCL.GIS.SwatMaps;

public static class Nutrients0To254Calculator
{
    /// <summary>
    /// Only zone 1 below its mean index and zone 10 above its mean keep a flat value. Indexes below
    /// zone 1's minimum or above zone 10's maximum stay 0.
    /// </summary>
    public static Nutrients0to254 InterpolateToNutrients0to254<TNutrient>(this NutrientValuesByZone nutrientValuesByZone, GridRasterZoneStatistics gridRasterZoneStatistics) where TNutrient : Nutrient, new()
    {
        var nutrients0To254 = new Nutrients0to254();

        nutrients0To254.FillZoneWithNutrientValuesForThatZone<TNutrient>(nutrientValuesByZone, gridRasterZoneStatistics, 1);
        nutrients0To254.FillZoneWithNutrientValuesForThatZone<TNutrient>(nutrientValuesByZone, gridRasterZoneStatistics, 10);

        // Nine pairs, 1-2 through 9-10. Each pair fills only the indexes between its two means, so
        // consecutive pairs meet at the shared zone's mean.
        for (int i = 1; i <= 9; i++)
        {
            nutrients0To254.InterpolateBetweenMediansOfTwoZones(i, i + 1, nutrientValuesByZone[i], nutrientValuesByZone[i+1], gridRasterZoneStatistics);
        }

        return nutrients0To254;
    }

    private static void FillZoneWithNutrientValuesForThatZone<TNutrient>(this Nutrients0to254 nutrients0To254, NutrientValuesByZone nutrientValuesByZone, GridRasterZoneStatistics gridRasterZoneStatistics, int zoneNumber)
        where TNutrient : Nutrient, new()
    {
        var stats = gridRasterZoneStatistics.GetGridRasterZoneStatisticsZoneForSwatZone(zoneNumber);
        int minIndex = stats.MinIndex;
        int maxIndex = stats.MaxIndex;
        // A zone covering one index or none (minimum not below maximum) is skipped and leaves its
        // slots unchanged.
        if (minIndex >= maxIndex)
        {
            return;
        }

        for (int i = minIndex; i <= maxIndex; i++)
        {
            nutrients0To254[i] = nutrientValuesByZone[zoneNumber];
        }
    }

    private static void InterpolateBetweenMediansOfTwoZones(this Nutrients0to254 nutrients0To254,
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

        // Only whole indexes strictly inside or on the means are filled. For example, means 12.3
        // and 40.7 fill indexes 13 through 40.
        int StartingIndexToFill = Convert.ToInt32(Math.Ceiling(meanIndexForSwatZone1));
        int EndingIndexToFill = Convert.ToInt32(Math.Floor(meanIndexForSwatZone2));

        // Skips pairs whose means round to one index or cross over. This also keeps the slope's
        // divisor away from zero.
        if (EndingIndexToFill <= StartingIndexToFill)
        {
            return;
        }
        var Slope = (zoneBValue - zoneAValue) / (meanIndexForSwatZone2 - meanIndexForSwatZone1);

        for (int colorIndex = StartingIndexToFill; colorIndex <= EndingIndexToFill; colorIndex++)
        {
            // The line is anchored at zone A's mean. With means 12.3 and 40.7 and values 100 and
            // 150, the slope is about 1.7606, so index 13 gets about 101.23 and index 40 gets
            // about 148.77.
            double interpolatedYield = GetYValue(colorIndex, Slope, meanIndexForSwatZone1, zoneAValue);
            nutrients0To254[colorIndex] = interpolatedYield;
        }
    }

    private static double GetYValue(double x, double slope, double minX, double minY)
    {
        return slope * (x - minX) + minY;
    }    
}

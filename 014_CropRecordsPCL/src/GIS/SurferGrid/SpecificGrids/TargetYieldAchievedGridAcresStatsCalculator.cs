/*
 * Bins every non-null pixel, converts each bin's count to acres with the grid's acres-per-pixel,
 * and reports the caller's field acreage minus the binned total as acres with no yield data.
 */
using RenraTec.GIS.SurferGrid;
namespace CropRecordsPCL.GIS.SurferGrid.SpecificGrids;

public static class TargetYieldAchievedGridAcresStatsCalculator
{
    public static TargetYieldAchievedGridAcresStats CalculateAcresStats(this TargetYieldAchievedGrid targetYieldAchievedGrid, double totalFieldAcres)
    {
        var targetYieldAchievedGridAcresStats = new TargetYieldAchievedGridAcresStats();

        targetYieldAchievedGridAcresStats.TotalFieldAcres = totalFieldAcres;

        foreach (GridPoint point in targetYieldAchievedGrid.Points)
        {
            double pixelValue = point.Value;
            if (GridNullValues.IsNullValueForThisGrid(targetYieldAchievedGrid, pixelValue))
            {
                continue;
            }

            targetYieldAchievedGridAcresStats.AddPixel(pixelValue);
        }

        double acresPerPixel = GridGDW_AcresPerPixelCalculator.CalculateAcresPerPixel(targetYieldAchievedGrid.GridGdw);

        double totalFieldCalculatedWithGridAcres = 0;
        foreach (TargetYieldAchievedGridAcresStatsRange statRange in targetYieldAchievedGridAcresStats.Ranges)
        {
            statRange.Acres = acresPerPixel * statRange.NumberOfPixels;
            totalFieldCalculatedWithGridAcres += statRange.Acres;
        }

        // Example: 80 field acres with bins summing to 72 acres leaves 8 acres with no data.
        targetYieldAchievedGridAcresStats.AcresWithNoYieldData = targetYieldAchievedGridAcresStats.TotalFieldAcres - totalFieldCalculatedWithGridAcres;

        // Protect against possibility of normalization.
        if (targetYieldAchievedGridAcresStats.AcresWithNoYieldData < 0)
        {
            // Grid acreage can exceed the given field total, so the difference is clamped at zero
            // rather than going negative.
            targetYieldAchievedGridAcresStats.AcresWithNoYieldData = 0;
        }

        return targetYieldAchievedGridAcresStats;
    }
}

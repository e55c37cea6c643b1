/*
 * Saves a yield map with a red-yellow-green-blue, two-standard-deviation range of 10 or 255
 * buckets. The range is built first, then its bucket limits are computed from this grid's values,
 * and only then is the grid written with it.
 */
using CropRecordsPCL.GIS.SurferGrid.GridColorMaps;
using CropRecordsPCL.GIS.SurferGrid.ThematicRanges;

namespace CropRecordsPCL.GIS.SurferGrid.SpecificGrids;

public static class YieldMapGridSaver
{
    public static void SaveYieldMapGridWith10Ranges(this YieldMapGrid yieldMapGrid, string filePath)
    {
        SaveYieldMapGridXRanges(yieldMapGrid, filePath, 10);
    }

    public static void SaveYieldMapGridWth255Ranges(this YieldMapGrid yieldMapGrid, string filePath)
    {
        SaveYieldMapGridXRanges(yieldMapGrid, filePath, 255);
    }

    private static void SaveYieldMapGridXRanges(this YieldMapGrid yieldMapGrid, string filePath, int numberOfRanges)
    {
        GridThematicRange intensityMap = GridThematicRangeFinder.GetGridThematicRange(yieldMapGrid, GridColorMapTypes.RedYellowGreenBlue, numberOfRanges, ThematicRangeType.TwoStdDev, true);
        // Must run before the save, because it fills the range's limits from this grid.
        GridThematicRangesCalculateBucketLimits.CalculateBucketLimitsForThematicRangeType(intensityMap, ThematicRangeType.TwoStdDev, yieldMapGrid, true);
        GridSaver.SaveGridWithGridThematicRange(yieldMapGrid, filePath, true, intensityMap);

    }

}

/*
 * Builds color mappers for yield maps from a red-yellow-green-blue, two-standard-deviation
 * thematic range. The two methods differ only in bucket count, 10 or 255. Unlike the saver, they
 * do not run the bucket-limit calculation before mapping.
 */
using CropRecordsPCL.GIS.SurferGrid.GridColorMaps;
using CropRecordsPCL.GIS.SurferGrid.SurferGridToBitmap;
using CropRecordsPCL.GIS.SurferGrid.ThematicRanges;

namespace CropRecordsPCL.GIS.SurferGrid.SpecificGrids;

public static class YieldMapGridColorMappers
{
    public static IGridColorMapper GetYieldMapGridColorMapper10Buckets(this YieldMapGrid yieldMapGrid)
    {
        GridThematicRange intensityMap = GridThematicRangeFinder.GetGridThematicRange(yieldMapGrid, GridColorMapTypes.RedYellowGreenBlue, 10, ThematicRangeType.TwoStdDev, true);
        return new GridColorMapper_ThematicRange(intensityMap);
    }

    public static IGridColorMapper GetYieldMapGridColorMapper255Buckets(this YieldMapGrid yieldMapGrid)
    {
        GridThematicRange intensityMap = GridThematicRangeFinder.GetGridThematicRange(yieldMapGrid, GridColorMapTypes.RedYellowGreenBlue, 255, ThematicRangeType.TwoStdDev, true);
        return new GridColorMapper_ThematicRange(intensityMap);
    }

}

/*
 * Turns a zone map grid into a target-yield grid. The map's raster holds colour indexes 0 to 254.
 * Each index is mapped to its zone, per-zone index statistics are gathered, and the ten zone
 * yields are interpolated across all 255 indexes. The raster is then rewritten in place, one pixel
 * at a time. Finally it is copied into a new grid that reuses the source extents and UTM zone.
 */
using CropRecordsPCL.GIS.SurferGrid;
using CropRecordsPCL.GIS.SurferGrid.SpecificGrids;
using CropRecordsPCL.GIS.SwatMaps;

namespace CropRecordsPCL.GIS.TargetYield;

public static class TargetYieldMapGenerator
{
    /// <summary>
    /// One shared stateless-looking calculator instance serves every call.
    /// </summary>
    private static readonly IGridRasterZoneStatisticsCalculator _gridRasterZoneStatisticsCalculator = new GridRasterZoneStatisticsCalculator();

    /// <summary>
    /// Statistics must be computed before the raster is rewritten, because afterwards its cells
    /// hold yields instead of colour indexes.
    /// </summary>
    public static TargetYieldGrid GenerateTargetYieldMap(this SwatMapGrid swatMapGrid, TargetYieldByZone targetYieldByZone)
    {
        //roundtrip the SwatMapGrid into a GridRaster
        GridRaster gridRaster = GridToGridRasterConverter.MakeGridRaster(swatMapGrid);

        //create a SwatZones0to254
        SwatZones0to254 swatZones0to254 = swatMapGrid.ConvertToSwatZones0to254();

        //create the GridRasterZoneStatistics from the 0to254 swatZones and the gridRaster
        GridRasterZoneStatistics gridRasterZoneStatistics = _gridRasterZoneStatisticsCalculator.CalculateGridRasterZoneStatistics(gridRaster, swatZones0to254);

        //interpolate to create a grid of targetYields with 254 values
        TargetYield0to254 targetYield0To254 = TargetYield0To254Calculator.InterpolateToTargetYield0to254(targetYieldByZone, gridRasterZoneStatistics);

        //start by replacing the swat numbers with the interpolated yields
        ReplaceThe0to254ValueWithTheInterpolatedYieldForEveryPixel(gridRaster, targetYield0To254);

        // The new grid takes the source's extents and UTM zone, is labelled in metres, and gets a
        // cloned copy of the source's GridGdw rather than the same object.
        TargetYieldGrid targetYieldGrid = new()
        {
            UTMZone = swatMapGrid.UTMZone,
            UTMZoneLetter = swatMapGrid.UTMZoneLetter,
            Xhi = swatMapGrid.Xhi,
            Xlo = swatMapGrid.Xlo,
            Yhi = swatMapGrid.Yhi,
            Ylo = swatMapGrid.Ylo,
            Units = "m",
            GridGdw = GridGDWCloner.Clone(swatMapGrid.GridGdw)
        };

        GridValueReplacer.ReplaceGridValuesWithThis2DArray(targetYieldGrid, gridRaster);
        return targetYieldGrid;
    }

    private static void ReplaceThe0to254ValueWithTheInterpolatedYieldForEveryPixel(GridRaster gridRaster, TargetYield0to254 targetYield0To254)
    {
        GridRasterForEachPoint.ForEachPoint(gridRaster,
            (xCol, yRow) => //For Each Point, replace that value with the interpolated yield
            {
                // Null-value pixels stay null, so gaps in the zone map stay gaps in the yield map.
                double zoneValue = gridRaster[xCol, yRow];
                if (gridRaster.IsNullValue(zoneValue))
                {
                    return;
                }
                gridRaster[xCol, yRow] = GetInterpolatedYield(zoneValue, targetYield0To254);
            }
        );
    }

    private static double GetInterpolatedYield(double zoneValue, TargetYield0to254 targetYield0To254)
    {
        // Convert.ToInt32 rounds to nearest with ties to even, so 12.5 maps to 12 and 13.5 to 14.
        int zoneIndex = Convert.ToInt32(zoneValue);
        // Indexes outside 0 to 254 become yield 0 here rather than the table's -1.
        if (zoneIndex < 0)
        {
            return 0; //invalid value
        }
        if (zoneIndex > 254)
        {
            return 0; //invalid value
        }

        return targetYield0To254[zoneIndex];
    }
}

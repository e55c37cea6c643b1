/*
 * Builds a nutrient grid from a zone map in several steps. The zone grid is turned into a raster
 * of zone values, and statistics are gathered for each zone value from 0 to 254. The caller's
 * per-zone nutrient values are interpolated onto those zone values. Every non-null raster cell is
 * then overwritten with the nutrient value for its zone value and copied into a new grid that
 * takes the zone map's UTM zone and extents. Statistics must come before the overwrite, because
 * the overwrite destroys the zone values they are computed from.
 */
using CropRecordsPCL.GIS.SurferGrid.SpecificGrids;
using CropRecordsPCL.GIS.SwatMaps;
using CropRecordsPCL.GIS.TargetYield;

namespace CropRecordsPCL.GIS.SurferGrid.SpecificGrids;

[SRDISingletonAsInterfaces]
public class NutrientGridCalculator : INutrientGridCalculator
{
    private readonly IGridRasterZoneStatisticsCalculator _gridRasterZoneStatisticsCalculator;

    public NutrientGridCalculator(IGridRasterZoneStatisticsCalculator gridRasterZoneStatisticsCalculator)
    {
        _gridRasterZoneStatisticsCalculator = gridRasterZoneStatisticsCalculator;
    }

    public NutrientGrid CalculateNutrientGrid<TNutrient>(SwatMapGrid swatMapGrid, NutrientValuesByZone nutrientValuesByZone) where TNutrient : Nutrients.Nutrient, new()
    {
        //Create the zone raster
        GridRaster swatZoneRaster = GridToGridRasterConverter.MakeGridRaster(swatMapGrid);
        // Update individual zone 0-254 statistics           
        SwatZones0to254 swatZones0To254 = GridToSwatZones0to254.ConvertToSwatZones0to254(swatMapGrid);
        GridRasterZoneStatistics statistics = _gridRasterZoneStatisticsCalculator.CalculateGridRasterZoneStatistics(swatZoneRaster, swatZones0To254);
        // TNutrient selects the nutrient kind; the result is indexed by integer zone value 0 to
        // 254.
        Nutrients0to254 nutrients0To254 = Nutrients0To254Calculator.InterpolateToNutrients0to254<TNutrient>(nutrientValuesByZone, statistics);
        // Create the nutrient grid, not to be confused with the nutrient 0-254.
        ReplaceThe0to254ValueWithTheInterpolatedNutrientValueForEveryPixel(swatZoneRaster, nutrients0To254);

        // Extents and UTM zone are copied from the zone map so the new grid covers the same area.
        NutrientGrid nutrientGrid = new NutrientGrid()
        {
            Nutrient = new TNutrient(),
            UTMZone = swatMapGrid.UTMZone,
            UTMZoneLetter = swatMapGrid.UTMZoneLetter,
            Xhi = swatMapGrid.Xhi,
            Xlo = swatMapGrid.Xlo,
            Yhi = swatMapGrid.Yhi,
            Ylo = swatMapGrid.Ylo,
            Units = "m",
            GridGdw = GridGDWCloner.Clone(swatMapGrid.GridGdw)
        };

        // Fills the new grid's values from the raster, which now holds nutrient values.
        GridValueReplacer.ReplaceGridValuesWithThis2DArray(nutrientGrid, swatZoneRaster);


        return nutrientGrid;
    }

    private void ReplaceThe0to254ValueWithTheInterpolatedNutrientValueForEveryPixel(GridRaster gridRaster, Nutrients0to254 nutrients0To254)
    {
        GridRasterForEachPoint.ForEachPoint(gridRaster, (xCol, yRow) =>
        {
            double zoneValue = gridRaster[xCol, yRow];
            // Null cells are skipped, so the nutrient grid keeps the zone map's no-data cells.
            if (gridRaster.IsNullValue(zoneValue))
            {
                return;
            }
            gridRaster[xCol, yRow] = GetInterpolatedNutrientValue(zoneValue, nutrients0To254);
        });
    }

    /// <summary>
    /// Convert.ToInt32 rounds to the nearest integer, with ties going to even, so 12.5 becomes 12.
    /// Values below 0 or above 254 return 0 instead of indexing out of range.
    /// </summary>
    private double GetInterpolatedNutrientValue(double zoneValue, Nutrients0to254 nutrients0To254)
    {
        int valueConverted = Convert.ToInt32(zoneValue);
        if (valueConverted < 0)
        {
            return 0;
        }
        if (valueConverted > 254)
        {
            return 0;
        }
        return nutrients0To254[valueConverted];
    }
}

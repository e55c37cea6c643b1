/*
 * Declares a service that computes GridRaster statistics grouped by the zones of a SwatZones0to254
 * value.
 */
using CropRecordsPCL.GIS.SwatMaps;

namespace CropRecordsPCL.GIS.SurferGrid
{
    public interface IGridRasterZoneStatisticsCalculator
    {
        GridRasterZoneStatistics CalculateGridRasterZoneStatistics(GridRaster gridRaster, SwatZones0to254 swatZones0To254);
    }
}

/*
 * Declares a service that computes summary statistics for a whole GridRaster.
 */
namespace CropRecordsPCL.GIS.SurferGrid
{
    public interface IGridRasterStatisticsCalculator
    {
        GridRasterStatistics CalculateGridRasterStatistics(GridRaster gridRaster);
    }
}

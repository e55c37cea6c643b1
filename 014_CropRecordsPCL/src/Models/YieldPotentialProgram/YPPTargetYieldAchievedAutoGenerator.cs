/*
 * Produces three target-yield-achieved images for a crop planting: a legend, a map, and a chart of
 * achievement by acres. After a dry-run check, the public method runs the legend, map and chart
 * steps in that order and returns an empty result whatever each step does. The map and the chart
 * each rebuild the same data independently. Target yield per zone comes from the planting's
 * ten-zone yields and is spread over the SWAT map grid, then compared cell by cell with the yield
 * map grid after that grid is resampled onto the SWAT map grid's bounds. Each step skips itself
 * when its image already exists and overwriting is off.
 */
using System;
using System.IO;
using System.Threading.Tasks;
using CropRecordsPCL.GIS.SurferGrid.SpecificGrids;
using CropRecordsPCL.GIS.TargetYield;
using CropRecordsPCL.GIS.SurferGrid;
using CropRecordsPCL.Helper;
using CropRecordsPCL.Models.YieldPotentialProgram.CropPlantingSummaryImages;
using CropRecordsPCL.Models.YieldPotentialProgram.YPPCharts.PercentOfTargetYieldAchievedByAcresChart;
using CropRecordsPCL.SwatMaps;
using static CropRecordsPCL.Models.YieldPotentialProgram.CropPlantingSummaryImages.ICropPlantingSummaryImagesManager;
using CropRecordsPCL.GIS.SurferGrid.SurferGridToBitmap;
using CropRecordsPCL.TalreVans;
using RenraTec.GIS.SurferGrid;

namespace CropRecordsPCL.Models.YieldPotentialProgram;

[SRDISingleton]
public class YPPTargetYieldAchievedAutoGenerator
{
    /// <summary>
    /// Supplies the target yield per zone that both the map step and the chart step start from.
    /// </summary>
    private readonly YPPTargetYieldAutoGenerator _yppTargetYieldAutoGenerator;

    public YPPTargetYieldAchievedAutoGenerator(YPPTargetYieldAutoGenerator yppTargetYieldAutoGenerator)
    {
        _yppTargetYieldAutoGenerator = yppTargetYieldAutoGenerator;
    }

    public async Task<AutoGenerateYPPResult> AutoGenerateTargetYieldAchieved(AutoGenerateYPPSettings autoGenerateYppSettings,
        ICropPlanting cropPlanting,
        IClientDeviceUser clientDeviceUser,
        SwatMapGrid swatMapGrid,
        string yieldMapGridPath)
    {
        if (autoGenerateYppSettings.DryRun)
        {
            return new AutoGenerateYPPResult();
        }
        // The three steps don't use one another's output; each opens its own temp folder and
        // writes to its own summary-image slot.
        AutoGenerateTargetYieldAchievedMapLegend(autoGenerateYppSettings, cropPlanting);
        AutoGenerateTargetYieldAchievedMap(autoGenerateYppSettings, swatMapGrid, yieldMapGridPath, cropPlanting);
        AutoGenerateTargetYieldAchievedByAcresChart(autoGenerateYppSettings, swatMapGrid, yieldMapGridPath, cropPlanting);

        return new AutoGenerateYPPResult();
    }

    private void AutoGenerateTargetYieldAchievedMapLegend(AutoGenerateYPPSettings autoGenerateYppSettings,
        ICropPlanting cropPlanting)
    {
        var cropPlantingSummaryImage = ICropPlantingSummaryImagesManager.YPPTargetYieldAchievedMapLegend(cropPlanting);

        if (ICropPlantingSummaryImagesManager.MapExists(cropPlantingSummaryImage) && !autoGenerateYppSettings.OverwriteYPPCharts)
        {
            return;
        }

        using var tempFolder = new DisposableTempFilesFolder();
        // The GUID keeps the temp file name unique; the legend generator gets only this path and
        // no planting or grid data.
        var localImageFilePath = Path.Combine(tempFolder.FolderPath, $"TargetYieldAchievedMapLegend{Guid.NewGuid()}.jpg");

        var legendGen = new TargetYieldAchievedLegendGenerator();
        legendGen.Generate(localImageFilePath);

        if (File.Exists(localImageFilePath))
        {
            cropPlantingSummaryImage.SetFilePathAndSave(localImageFilePath);
        }
    }

    private void AutoGenerateTargetYieldAchievedMap(AutoGenerateYPPSettings autoGenerateYppSettings,
        SwatMapGrid swatMapGrid, string yieldMapGridPath,
        ICropPlanting cropPlanting)
    {
        var cropPlantingSummaryImage = ICropPlantingSummaryImagesManager.YPPTargetYieldAchievedMap(cropPlanting);

        if (ICropPlantingSummaryImagesManager.MapExists(cropPlantingSummaryImage) && !autoGenerateYppSettings.OverwriteYPPCharts)
        {
            // No need!
            return;
        }

        using var tempFolder = new DisposableTempFilesFolder();
        var localImageFilePath = Path.Combine(tempFolder.FolderPath, $"TargetYieldAchievedMap{Guid.NewGuid()}.jpg");

        // Only a missing farm falls back to zone 13; a farm reporting zone 0 passes 0 through,
        // whereas the orchestrator also turns 0 into 13.
        var utmZoneNumber = cropPlanting.IFarm?.UtmZoneInt() ?? 13;
        GenerateTargetYieldAchievedMap(localImageFilePath, cropPlanting, swatMapGrid, yieldMapGridPath,
            utmZoneNumber);

        if (File.Exists(localImageFilePath))
        {
            cropPlantingSummaryImage.SetFilePathAndSave(localImageFilePath);
        }
    }

    private void GenerateTargetYieldAchievedMap(string filePath, ICropPlanting cropPlanting,
        SwatMapGrid swatMapGrid, string yieldMapGridPath, int utmZone)
    {
        // The planting's ten-zone yield records give a target yield per zone, which is then mapped
        // onto the SWAT map grid to form a target-yield grid.
        var iCropPlantingZoneYields = cropPlanting.ICropPlantingZoneYieldsForTenZones();
        var targetYieldByZone = _yppTargetYieldAutoGenerator.GetTargetYieldByZone(iCropPlantingZoneYields);

        var targetYieldGrid = TargetYieldMapGenerator.GenerateTargetYieldMap(swatMapGrid, targetYieldByZone);
        // The target grid is stamped with the farm's UTM zone in the northern hemisphere, the same
        // way the orchestrator stamps the SWAT map grid, so the two grids share a coordinate
        // frame.
        GridUTMUpdater.UpdateUTMZoneAndBounds(targetYieldGrid, utmZone, "N");

        // Open up the YieldMapGrid and update the coordinate system to swatMapGrid.UtmZone
        var yieldMapGrid = GetYieldMapGridTransformedToSwatMapGridCoordinates(yieldMapGridPath, swatMapGrid);

        // Both grids now sit on the SWAT map grid's bounds, so the calculator can compare them
        // cell by cell; the resulting achievement grid is coloured by the mapper and written as
        // JPG.
        var calc = new TargetYieldAchievedGridCalculator();
        var achievementPercentagesGrid = calc.Calculate(yieldMapGrid, targetYieldGrid);
        var converter = new GridColorMapper_TargetYieldAchieved();
        SurferGridToBitmapConverter.SaveAsJpg(achievementPercentagesGrid, converter, filePath);
    }

    /// <summary>
    /// Loads the yield map grid from disk on every call, so the map and the chart each read the
    /// file once. It returns a clone transformed to the SWAT map grid's bounds, not to the original
    /// yield grid's bounds.
    /// </summary>
    private YieldMapGrid GetYieldMapGridTransformedToSwatMapGridCoordinates(string yieldMapGridPath,
        SwatMapGrid swatMapGrid)
    {
        var yieldMapGrid = GridLoader.LoadGridFromFile<YieldMapGrid>(yieldMapGridPath);
        var gridWithMatchingBoundsToYieldMapGrid =
            GridOverlayerWhereGridBoundsDontMatch.CloneAndTransformToDestinationGridBounds<YieldMapGrid>(
                yieldMapGrid,
                swatMapGrid);
        return gridWithMatchingBoundsToYieldMapGrid;
    }
    private void AutoGenerateTargetYieldAchievedByAcresChart(AutoGenerateYPPSettings autoGenerateYppSettings,
        SwatMapGrid swatMapGrid, string yieldMapGridPath,
        ICropPlanting cropPlanting)
    {
        var cropPlantingSummaryImage = ICropPlantingSummaryImagesManager.YPPTargetYieldAchievedByAcresChart(cropPlanting);

        if (ICropPlantingSummaryImagesManager.MapExists(cropPlantingSummaryImage) && !autoGenerateYppSettings.OverwriteYPPCharts)
        {
            // No need!
            return;
        }

        using var tempFolder = new DisposableTempFilesFolder();
        var localImageFilePath = Path.Combine(tempFolder.FolderPath, $"TargetYieldAchievedByAcresChart{Guid.NewGuid()}.jpg");

        // Same zone fallback as the map step: 13 only when the farm is missing.
        var utmZoneNumber = cropPlanting.IFarm?.UtmZoneInt() ?? 13;
        GenerateTargetYieldAchievedByAcresChart(localImageFilePath, cropPlanting, swatMapGrid, yieldMapGridPath,
            utmZoneNumber);

        if (File.Exists(localImageFilePath))
        {
            cropPlantingSummaryImage.SetFilePathAndSave(localImageFilePath);
        }
    }

    /// <summary>
    /// Repeats the map step's pipeline up to the achievement grid, then turns that grid into
    /// acreage statistics for the chart instead of an image of cells.
    /// </summary>
    private void GenerateTargetYieldAchievedByAcresChart(string filePath, ICropPlanting cropPlanting,
        SwatMapGrid swatMapGrid, string yieldMapGridPath, int utmZone)
    {
        var iCropPlantingZoneYields = cropPlanting.ICropPlantingZoneYieldsForTenZones();
        var targetYieldByZone = _yppTargetYieldAutoGenerator.GetTargetYieldByZone(iCropPlantingZoneYields);

        var targetYieldGrid = TargetYieldMapGenerator.GenerateTargetYieldMap(swatMapGrid, targetYieldByZone);
        GridUTMUpdater.UpdateUTMZoneAndBounds(targetYieldGrid, utmZone, "N");

        // Open up the YieldMapGrid and update the coordinate system to swatMapGrid.UtmZone
        var yieldMapGrid = GetYieldMapGridTransformedToSwatMapGridCoordinates(yieldMapGridPath, swatMapGrid);

        var calc = new TargetYieldAchievedGridCalculator();
        var achievementPercentagesGrid = calc.Calculate(yieldMapGrid, targetYieldGrid);

        // The Acres value from the SWAT map grid's stats is the area basis the achievement stats
        // are computed against, so both charts and legends agree on the field's acreage source.
        var swatMapGridAcresStats = SwatMapGridAcresStatsCalculator.CalculateAcresStats(swatMapGrid);
        var targetYieldAchievedGridAcresStats = TargetYieldAchievedGridAcresStatsCalculator.CalculateAcresStats(achievementPercentagesGrid, swatMapGridAcresStats.Acres);

        var chartGenerator = new PercentOfTargetYieldAchievedByAcresChartGenerator();
        chartGenerator.DrawChart(targetYieldAchievedGridAcresStats, filePath);
    }
}

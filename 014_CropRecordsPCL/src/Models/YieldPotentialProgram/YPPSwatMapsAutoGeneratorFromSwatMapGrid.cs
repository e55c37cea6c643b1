/*
 * Renders two summary images for a crop planting from an already loaded SWAT map grid: the map
 * itself and a legend with acreage. The public entry point returns at once on a dry run. Otherwise
 * it runs the map step, then the legend step, and adds their results with the + operator. Each
 * step looks up its summary-image slot and skips the work when an image is already stored and
 * overwriting is off. It writes into a temporary folder and hands the file to the slot only if the
 * file was actually written.
 */
using System;
using System.IO;
using System.Diagnostics;
using System.Threading.Tasks;
using CropRecordsPCL.GIS.SurferGrid.SpecificGrids;
using CropRecordsPCL.Helper;
using CropRecordsPCL.Models.YieldPotentialProgram.CropPlantingSummaryImages;
using CropRecordsPCL.SwatMaps;
using CropRecordsPCL.TalreVans;
using static CropRecordsPCL.Models.YieldPotentialProgram.CropPlantingSummaryImages.ICropPlantingSummaryImagesManager;

namespace CropRecordsPCL.Models.YieldPotentialProgram;

/// <summary>
/// Use a SwatMap grid that has:
/// 1. UTM Zone and Bounds information
/// 2. Be in zone 0-254 format.
///
/// What new SWATMap images do we generate?
///
/// SWAT_MAP_MAP
/// SWAT_MAP_LEGEND
///
/// SWATMAP_LEGEND includes acres information.
/// </summary>
[SRDISingleton]
public class YPPSwatMapsAutoGeneratorFromSwatMapGrid
{
    public async Task<AutoGenerateYPPResult> AutoGenerateYPPSWATMaps(AutoGenerateYPPSettings autoGenerateYppSettings,
        ICropPlanting cropPlanting,
        IClientDeviceUser clientDeviceUser,
        SwatMapGrid swatMapGrid)
    {
        var field = cropPlanting.IField;

        if (autoGenerateYppSettings.DryRun)
        {
            return new AutoGenerateYPPResult();
        }

        // The map step runs first and catches its own exceptions, so a failure while drawing the
        // map does not stop the legend from being made.
        var result = AutoGenerateYPPSwatMapMap(autoGenerateYppSettings, cropPlanting, swatMapGrid) +
            AutoGenerateYPPSwatMapLegend(autoGenerateYppSettings, cropPlanting, swatMapGrid, field);

        return result;
    }

    private AutoGenerateYPPResult AutoGenerateYPPSwatMapMap(AutoGenerateYPPSettings autoGenerateYppSettings,
        ICropPlanting cropPlanting, SwatMapGrid swatMapGrid)
    {
        var cropPlantingSummaryImage = ICropPlantingSummaryImagesManager.YPPSwatMap(cropPlanting);
        if (ICropPlantingSummaryImagesManager.MapExists(cropPlantingSummaryImage) && !autoGenerateYppSettings.OverwriteYPPCharts)
        {
            return new AutoGenerateYPPResult();
        }

        // The temporary folder is disposed when the method returns, so the save call below has to
        // finish with the file before then.
        using var tempFolder = new DisposableTempFilesFolder();
        try
        {
            var filePath = Path.Combine(tempFolder.FolderPath, "SwatMap.png");
            SwatMapGridBitMapSaver.SaveAsJpg(swatMapGrid, filePath);

            // Only a file that was really written is handed to the summary image; if the bitmap
            // save produced nothing, the slot is left alone.
            if (File.Exists(filePath))
            {
                cropPlantingSummaryImage.SetFilePathAndSave(filePath);
            }
        }
        catch (Exception)
        {
            // Any exception from the save is caught here, so the method still returns the same
            // empty result as the success path.
            Debugger.Break();
        }
        return new AutoGenerateYPPResult();
    }

    private AutoGenerateYPPResult AutoGenerateYPPSwatMapLegend(
        AutoGenerateYPPSettings autoGenerateYppSettings, ICropPlanting cropPlanting,
        SwatMapGrid swatMapGrid, IField field)
    {
        var cropPlantingSummaryImage = ICropPlantingSummaryImagesManager.YPPSwatMapLegend(cropPlanting);
        if (ICropPlantingSummaryImagesManager.MapExists(cropPlantingSummaryImage) && !autoGenerateYppSettings.OverwriteYPPCharts)
        {
            // No need!
            return new AutoGenerateYPPResult();
        }

        using var tempFolder = new DisposableTempFilesFolder();
        var localImageFilePath = Path.Combine(tempFolder.FolderPath, $"legend.png");

        SwatMapGridAcresStatsCalculator.CalculateAcresStats(swatMapGrid);
        var im = new TalreVanLegendWithAcresGenerator2();
        // The legend is drawn from the grid and labelled in the field's acres unit, then written
        // to the temp path checked below.
        im.GenerateLegendFromTalreVanGrid(swatMapGrid, field.AcresUnit, localImageFilePath);

        if (File.Exists(localImageFilePath))
        {
            cropPlantingSummaryImage.SetFilePathAndSave(localImageFilePath);
        }

        return new AutoGenerateYPPResult();
    }
}

/*
 * Builds the zone percent-of-average chart image for a crop planting and stores it in the
 * planting's summary-image record. It stops early on a dry run, or when an image already exists
 * and OverwriteYPPCharts is off. Otherwise it takes the plantings from
 * _yppFiveYearCropPlantingFinder, newest first, keeps those with some zone above zero percent, and
 * draws the chart into a temporary folder. The file is saved only if it was written, and every
 * path returns a new default AutoGenerateYPPResult.
 */
using CropRecordsPCL.Helper;
using CropRecordsPCL.Models.YieldPotentialProgram.CropPlantingSummaryImages;
using CropRecordsPCL.Models.YieldPotentialProgram.MultiYearYield;
using CropRecordsPCL.Models.YieldPotentialProgram.YPPCharts.YieldPercentOfAverageByZoneChart;
using Scrutor;

namespace CropRecordsPCL.Models.YieldPotentialProgram;

[SRDISingleton]
public class YPPYieldPercentageOfAverageByZoneAutoGenerator
{
    private readonly IClientDeviceUser _clientDeviceUser;
    private readonly YieldPercentOfAverageByZoneChartGenerator _yieldPercentOfAverageByZoneChartGenerator;
    private readonly YPPFiveYearCropPlantingFinder _yppFiveYearCropPlantingFinder;

    public YPPYieldPercentageOfAverageByZoneAutoGenerator(IClientDeviceUser clientDeviceUser, 
        YieldPercentOfAverageByZoneChartGenerator yieldPercentOfAverageByZoneChartGenerator, 
        YPPFiveYearCropPlantingFinder yppFiveYearCropPlantingFinder)
    {
        _clientDeviceUser = clientDeviceUser;
        _yieldPercentOfAverageByZoneChartGenerator = yieldPercentOfAverageByZoneChartGenerator;
        _yppFiveYearCropPlantingFinder = yppFiveYearCropPlantingFinder;
    }

    public async Task<AutoGenerateYPPResult> AutoGenerate(AutoGenerateYPPSettings autoGenerateYppSettings, ICropPlanting cropPlanting)
    {
        if (autoGenerateYppSettings.DryRun)
        {
            return new AutoGenerateYPPResult();
        }

        // The image record is fetched first so that an existing image can be kept when overwriting
        // is off.
        var yppYieldPercentOfAverageByZone = ICropPlantingSummaryImagesManager.YPPMultiYearYieldByZoneByCropChart(cropPlanting);
        if (ICropPlantingSummaryImagesManager.MapExists(yppYieldPercentOfAverageByZone) && !autoGenerateYppSettings.OverwriteYPPCharts)
        {
            return new AutoGenerateYPPResult();
        }

        #region Collect Crop Planting Data

        var cropYears = new List<YieldPercentageOfAverageByZoneChartYear>();
        // Sorting by CropYear newest first makes the newest year series 0, with the first color
        // and the first legend cell; the chart draws at most five series.
        foreach (var cropPlantingForYear in _yppFiveYearCropPlantingFinder.GetCropPlantingsForFiveYearsEndingWithThisCropPlanting(cropPlanting).OrderByDescending(t => t.CropYear).ToList())
        {
            // Years whose zone percents are all zero or below are skipped, so they take no series
            // slot or color.
            var cropPlantingZoneYields = cropPlantingForYear.ICropPlantingZoneYieldsForTenZones();
            if (!AnyPercentOfFieldAverageIsGreaterThanZero(cropPlantingZoneYields))
            {
                continue;
            }
            // The label is the crop year followed by the crop group, and the percents keep their
            // zone order.
            cropYears.Add(new YieldPercentageOfAverageByZoneChartYear()
            {
                YearAndCrop = $"{cropPlantingForYear.CropYear} {cropPlantingForYear.CropGroup()}",
                YieldPercentOfAverageByZone = cropPlantingZoneYields.Select(t => t.PercentOfFieldAverage).ToList()
            });
        }

        // With no usable years, nothing is drawn and any existing image is left unchanged.
        if (cropYears.Count == 0)
        {
            return new AutoGenerateYPPResult();
        }

        #endregion

        // The PNG is written into a temporary folder scoped to this using block and saved to the
        // image record before the block ends.
        using (var temporaryPngFilesFolder = new DisposableTempFilesFolder())
        {
            var yppYieldVsTargetImagePath = Path.Combine(temporaryPngFilesFolder.FolderPath, "yppYieldPercentOfAverageByZoneChart.png");
            // DrawChart returns false without writing a file when a year lacks exactly ten values;
            // File.Exists then skips the save.
            _yieldPercentOfAverageByZoneChartGenerator.DrawChart(cropYears, yppYieldVsTargetImagePath);

            if (File.Exists(yppYieldVsTargetImagePath))
            {
                yppYieldPercentOfAverageByZone.SetFilePathAndSave(yppYieldVsTargetImagePath);
            }
        }

        return new AutoGenerateYPPResult();
    }

    /// <summary>
    /// True when at least one zone has a positive percent; an empty list gives false.
    /// </summary>
    private bool AnyPercentOfFieldAverageIsGreaterThanZero(List<ICropPlantingZoneYield> cropPlantingZoneYields)
    {
        return cropPlantingZoneYields.Any(t => t.PercentOfFieldAverage > 0);
    }


}

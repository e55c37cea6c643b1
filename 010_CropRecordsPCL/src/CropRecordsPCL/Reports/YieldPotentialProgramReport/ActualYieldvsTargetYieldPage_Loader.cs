/*
 * Turns a crop planting's summary images into file paths for the actual versus target yield page.
 * Load asks ICropPlantingSummaryImagesManager for each image, passes the temp directory, the
 * fallback path, a size and 96 dpi to GetReportImagePath, and stores the string it returns on the
 * page. A returned path equal to defaultImagePath is treated as no image. The two map images also
 * supply their Description for the headings. ShowPage is derived from all eight stored paths, so
 * it has to stay the last step.
 */
using CropRecordsPCL.Models;
using CropRecordsPCL.Models.YieldPotentialProgram.CropPlantingSummaryImages;

namespace CropRecordsPCL.Reports.YieldPotentialProgramReport;

public class ActualYieldvsTargetYieldPage_Loader
{
    /// <summary>
    /// There is no dpi parameter here, so every image uses 96 dpi. The page is changed in place and
    /// nothing is returned.
    /// </summary>
    public static void Load(ICropPlanting cropPlanting, ActualYieldvsTargetYieldPage page, string tempDirectoryPath,
        string defaultImagePath)
    {
        page.ActualYieldLegendPath = ICropPlantingSummaryImagesManager.YPPYieldMapLegend(cropPlanting)
            .GetReportImagePath(
                tempDirectoryPath, defaultImagePath, width: 20, height: 80, dpi: 96);

        // The image is kept in a variable because it gives both the map path and the heading. The
        // same variable is reused for the target map below, so this heading must be built before
        // it is reassigned.
        var image = ICropPlantingSummaryImagesManager.YPPYieldMap(cropPlanting);
        page.ActualYieldMapPath = image.GetReportImagePath(
            tempDirectoryPath, defaultImagePath, width: 50, height: 80, dpi: 96);
        // The heading is set even when the map fell back to the default image. If Description is
        // null, the concatenation gives just "Actual Yield ".
        page.ActualYieldHeading = "Actual Yield " + image.Description;

        page.TargetYieldLegendPath = ICropPlantingSummaryImagesManager.YPPTargetYieldMapLegend(cropPlanting)
            .GetReportImagePath(
                tempDirectoryPath, defaultImagePath, width: 20, height: 80, dpi: 96);

        image = ICropPlantingSummaryImagesManager.YPPTargetYieldMap(cropPlanting);
        page.TargetYieldMapPath = image.GetReportImagePath(
            tempDirectoryPath, defaultImagePath, width: 50, height: 80, dpi: 96);
        page.TargetYieldHeading = "Target Yield " + image.Description;

        page.ActualvsTargetYieldByZoneChartPath =
            ICropPlantingSummaryImagesManager.YPPActualVsTargetYieldChart(cropPlanting).GetReportImagePath(
                tempDirectoryPath, defaultImagePath, width: 50, height: 80, dpi: 96);

        // The achieved map's own legend, at a 49 width for the achieved map column.
        page.TargetYieldAchievedMapLegendPath = ICropPlantingSummaryImagesManager.YPPTargetYieldAchievedMapLegend(cropPlanting)
            .GetReportImagePath(
                tempDirectoryPath, defaultImagePath, width: 49, height: 80, dpi: 96);

        // This map and the by-acres chart below share the 69 width.
        page.TargetYieldAchievedMapPath = ICropPlantingSummaryImagesManager.YPPTargetYieldAchievedMap(cropPlanting)
            .GetReportImagePath(
                tempDirectoryPath, defaultImagePath, width: 69, height: 80, dpi: 96);

        page.PercentOfTargetYieldAchievedByAcresChartPath =
            ICropPlantingSummaryImagesManager.YPPTargetYieldAchievedByAcresChart(cropPlanting).GetReportImagePath(
                tempDirectoryPath, defaultImagePath, width: 69, height: 80, dpi: 96);

        // Any one of the eight images being real is enough to show the page.
        page.ShowPage = page.ActualYieldLegendPath != defaultImagePath ||
                        page.ActualYieldMapPath != defaultImagePath ||
                        page.TargetYieldLegendPath != defaultImagePath ||
                        page.TargetYieldMapPath != defaultImagePath ||
                        page.ActualvsTargetYieldByZoneChartPath != defaultImagePath ||
                        page.TargetYieldAchievedMapLegendPath != defaultImagePath ||
                        page.TargetYieldAchievedMapPath != defaultImagePath ||
                        page.PercentOfTargetYieldAchievedByAcresChartPath != defaultImagePath;
    }
}

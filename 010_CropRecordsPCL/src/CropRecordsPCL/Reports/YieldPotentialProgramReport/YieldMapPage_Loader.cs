/*
 * Loads the yield map page from six summary images of a crop planting. Each image goes through
 * GetReportImagePath at its own size and the caller's dpi. The two maps are also read for their
 * Description to build the headings. ShowPage is computed last from the stored paths.
 */
using CropRecordsPCL.Models;
using CropRecordsPCL.Models.YieldPotentialProgram.CropPlantingSummaryImages;

namespace CropRecordsPCL.Reports.YieldPotentialProgramReport;

public class YieldMapPage_Loader
{
    public static void Load(ICropPlanting cropPlanting, YieldMapPage page, string tempDirectoryPath,
        string defaultImagePath, int dpi = 96)
    {
        page.YieldMapLegendPath = ICropPlantingSummaryImagesManager.YPPYieldMapLegend(cropPlanting).GetReportImagePath(
            tempDirectoryPath, defaultImagePath, width: 25, height: 70, dpi);

        // One variable serves both maps in turn, so the yield heading must be built before the
        // variable is reassigned to the target map.
        var image = ICropPlantingSummaryImagesManager.YPPYieldMap(cropPlanting);
        page.YieldMapPath = image.GetReportImagePath(
            tempDirectoryPath, defaultImagePath, width: 70, height: 80, dpi);
        // Replaces the ymh1 placeholder. For example, a Description of 200 gives "Field Average:
        // 200", and a null Description leaves only the prefix.
        page.YieldMapHeading = "Field Average: " + image.Description;

        page.YieldVsFarmAverageByZoneChartPath =
            ICropPlantingSummaryImagesManager.YPPYieldVsFarmAverageByZoneChart(cropPlanting).GetReportImagePath(
                tempDirectoryPath, defaultImagePath, width: 80, height: 80, dpi);

        page.TargetYieldLegendPath = ICropPlantingSummaryImagesManager.YPPTargetYieldMapLegend(cropPlanting)
            .GetReportImagePath(
                tempDirectoryPath, defaultImagePath, width: 25, height: 70, dpi);

        image = ICropPlantingSummaryImagesManager.YPPTargetYieldMap(cropPlanting);
        page.TargetYieldMapPath = image.GetReportImagePath(
            tempDirectoryPath, defaultImagePath, width: 70, height: 80, dpi);
        // Same pattern as the yield heading, with the "Target Yield: " prefix. It is set even when
        // the map fell back to defaultImagePath.
        page.TargetYieldHeading = "Target Yield: " + image.Description;

        page.ActualvsTargetYieldByZoneChartPath =
            ICropPlantingSummaryImagesManager.YPPActualVsTargetYieldChart(cropPlanting).GetReportImagePath(
                tempDirectoryPath, defaultImagePath, width: 80, height: 80, dpi);

        // The page shows when any of the six paths differs from defaultImagePath.
        page.ShowPage = page.YieldMapLegendPath != defaultImagePath ||
                        page.YieldMapPath != defaultImagePath ||
                        page.YieldVsFarmAverageByZoneChartPath != defaultImagePath ||
                        page.TargetYieldLegendPath != defaultImagePath ||
                        page.TargetYieldMapPath != defaultImagePath ||
                        page.ActualvsTargetYieldByZoneChartPath != defaultImagePath ||
                        page.ActualvsTargetYieldByZoneChartPath != defaultImagePath;
    }
}

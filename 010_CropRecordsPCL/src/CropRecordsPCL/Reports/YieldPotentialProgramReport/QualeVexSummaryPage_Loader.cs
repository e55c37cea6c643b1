/*
 * Loads the QualeVex summary page for a crop planting. Seven images are fetched from
 * ICropPlantingSummaryImagesManager, each is turned into a path by GetReportImagePath at its own
 * size, and each path is stored on the page. The spring, harvest and end-of-season maps are 53
 * wide, next to a 31-wide legend. The storage deficit map and the moisture image are 80 by 80,
 * with a 30-wide legend. ShowPage is set only after all seven paths exist.
 */
using CropRecordsPCL.Models;
using CropRecordsPCL.Models.YieldPotentialProgram.CropPlantingSummaryImages;

namespace CropRecordsPCL.Reports.YieldPotentialProgramReport;

/// <summary>
/// Fills a QualeVexSummaryPage; every image goes through GetReportImagePath at the given dpi.
/// </summary>
public class QualeVexSummaryPage_Loader
{
    /// <summary>
    /// Fills the page in place. The dpi defaults to 96 and applies to all seven images, so a caller
    /// who raises it changes every image at once.
    /// </summary>
    public static void Load(ICropPlanting cropPlanting, QualeVexSummaryPage page, string tempDirectoryPath,
        string defaultImagePath, int dpi = 96)
    {
        page.QualeVexSummaryLegendPath = ICropPlantingSummaryImagesManager.YPPQualeVexSummaryLegend(cropPlanting)
            .GetReportImagePath(
                tempDirectoryPath, defaultImagePath, width: 31, height: 80, dpi);

        page.QualeVexSummarySpringMapPath = ICropPlantingSummaryImagesManager.YPPQualeVexSummarySpringMap(cropPlanting)
            .GetReportImagePath(
                tempDirectoryPath, defaultImagePath, width: 53, height: 80, dpi);

        page.QualeVexSummaryHarvestMapPath = ICropPlantingSummaryImagesManager
            .YPPQualeVexSummaryHarvestMap(cropPlanting)
            .GetReportImagePath(
                tempDirectoryPath, defaultImagePath, width: 53, height: 80, dpi);

        page.QualeVexSummaryEndOfSeasonMapPath = ICropPlantingSummaryImagesManager
            .YPPQualeVexSummaryEndOfSeasonMap(cropPlanting).GetReportImagePath(
                tempDirectoryPath, defaultImagePath, width: 53, height: 80, dpi);

        page.QualeVexStorageDeficitMapLegendPath = ICropPlantingSummaryImagesManager
            .YPPQualeVexStorageDeficitMapLegend(cropPlanting).GetReportImagePath(
                tempDirectoryPath, defaultImagePath, width: 30, height: 80, dpi);

        page.QualeVexStorageDeficitMapPath = ICropPlantingSummaryImagesManager
            .YPPQualeVexStorageDeficitMap(cropPlanting).GetReportImagePath(
                tempDirectoryPath, defaultImagePath, width: 80, height: 80, dpi);

        page.QualeVexMoistureNeededToReachFieldCapacityPath = ICropPlantingSummaryImagesManager
            .YPPQualeVexMoistureNeededToReachFieldCapacity(cropPlanting).GetReportImagePath(
                tempDirectoryPath, defaultImagePath, width: 80, height: 80, dpi);

        // All seven paths take part here, legends included, so a single real legend is enough to
        // show the page. A path counts as missing only when it equals defaultImagePath exactly.
        page.ShowPage = page.QualeVexSummaryLegendPath != defaultImagePath ||
                        page.QualeVexSummarySpringMapPath != defaultImagePath ||
                        page.QualeVexSummaryHarvestMapPath != defaultImagePath ||
                        page.QualeVexSummaryEndOfSeasonMapPath != defaultImagePath ||
                        page.QualeVexStorageDeficitMapLegendPath != defaultImagePath ||
                        page.QualeVexStorageDeficitMapPath != defaultImagePath ||
                        page.QualeVexMoistureNeededToReachFieldCapacityPath != defaultImagePath;
    }
}

/*
 * Fetches each ElnoRex summary image for a crop planting, turns it into a report image path
 * through GetReportImagePath, and stores the result on the page. The three maps reuse one image
 * variable so that each map's Description becomes its heading right after its path is set. The
 * caller chooses the dpi, which defaults to 96, and it applies to all seven images. ShowPage is
 * computed last from the stored paths.
 */
using CropRecordsPCL.Models;
using CropRecordsPCL.Models.YieldPotentialProgram.CropPlantingSummaryImages;

namespace CropRecordsPCL.Reports.YieldPotentialProgramReport;

/// <summary>
/// Fills a ElnoRexSummaryPage with the legend, three maps with their headings, and two wide charts.
/// </summary>
public class ElnoRexSummaryPage_Loader
{
    /// <summary>
    /// Changes the page in place. Images are 70 high, except the two charts at 60 and 50.
    /// </summary>
    public static void Load(ICropPlanting cropPlanting, ElnoRexSummaryPage page, string tempDirectoryPath,
        string defaultImagePath, int dpi = 96)
    {
        page.YPPElnoRexSummaryLegendPath = ICropPlantingSummaryImagesManager.YPPElnoRexSummaryLegend(cropPlanting)
            .GetReportImagePath(
                tempDirectoryPath, defaultImagePath, width: 20, height: 70, dpi);

        var image = ICropPlantingSummaryImagesManager.YPPElnoRexSummaryMap1(cropPlanting);
        page.YPPElnoRexSummaryMap1Path = image
            .GetReportImagePath(
                tempDirectoryPath, defaultImagePath, width: 53, height: 70, dpi);
        // Set even when the path fell back to defaultImagePath.
        page.YPPElnoRexSummaryMap1Heading = image.Description;

        image = ICropPlantingSummaryImagesManager.YPPElnoRexSummaryMap2(cropPlanting);
        page.YPPElnoRexSummaryMap2Path = image
            .GetReportImagePath(
                tempDirectoryPath, defaultImagePath, width: 53, height: 70, dpi);
        page.YPPElnoRexSummaryMap2Heading = image.Description;

        image = ICropPlantingSummaryImagesManager.YPPElnoRexSummaryMap3(cropPlanting);
        page.YPPElnoRexSummaryMap3Path = image
            .GetReportImagePath(
                tempDirectoryPath, defaultImagePath, width: 53, height: 70, dpi);
        page.YPPElnoRexSummaryMap3Heading = image.Description;

        page.YPPElnoRexSummaryElnoRexMapVsYieldPath = ICropPlantingSummaryImagesManager
            .YPPElnoRexSummaryElnoRexMapVsYield(
                cropPlanting).GetReportImagePath(
                tempDirectoryPath, defaultImagePath, width: 150, height: 60, dpi);

        page.YPPElnoRexSummaryCorrelationReport = ICropPlantingSummaryImagesManager.YPPElnoRexSummaryCorrelationReport(
            cropPlanting).GetReportImagePath(
            tempDirectoryPath, defaultImagePath, width: 150, height: 50, dpi);

        // The legend is left out of this check, so a page whose only real image is the legend
        // stays hidden. String != is an ordinal value comparison, so only an exact match with
        // defaultImagePath counts as missing.
        page.ShowPage = page.YPPElnoRexSummaryMap1Path != defaultImagePath ||
                        page.YPPElnoRexSummaryMap2Path != defaultImagePath ||
                        page.YPPElnoRexSummaryMap3Path != defaultImagePath ||
                        page.YPPElnoRexSummaryElnoRexMapVsYieldPath != defaultImagePath ||
                        page.YPPElnoRexSummaryCorrelationReport != defaultImagePath;
    }
}

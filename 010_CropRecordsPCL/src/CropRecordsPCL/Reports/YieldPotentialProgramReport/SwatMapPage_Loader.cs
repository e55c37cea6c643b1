/*
 * Sets the Swat map page's three image paths from the crop planting's summary images. It then
 * shows the page when any of those paths differs from defaultImagePath.
 */
using CropRecordsPCL.Models;
using CropRecordsPCL.Models.YieldPotentialProgram.CropPlantingSummaryImages;

namespace CropRecordsPCL.Reports.YieldPotentialProgramReport;

public class SwatMapPage_Loader
{
    /// <summary>
    /// SwatMapHeading is never assigned here, so it keeps whatever value the page already had.
    /// </summary>
    public static void Load(ICropPlanting cropPlanting, SwatMapPage swatMapPage, string tempDirectoryPath,
        string defaultImagePath, int dpi = 96)
    {
        swatMapPage.SwatMapLegendPath =
            ICropPlantingSummaryImagesManager.YPPSwatMapLegend(cropPlanting).GetReportImagePath(
                tempDirectoryPath, defaultImagePath, width: 25, height: 80, dpi);

        swatMapPage.SwatMapPath =
            ICropPlantingSummaryImagesManager.YPPSwatMap(cropPlanting).GetReportImagePath(
                tempDirectoryPath, defaultImagePath, width: 59, height: 80, dpi);

        // YieldVariabilityByZoneMapPath is filled from the YPPFieldVariabilityByZoneChart image at
        // 69 by 80.
        swatMapPage.YieldVariabilityByZoneMapPath = ICropPlantingSummaryImagesManager.YPPFieldVariabilityByZoneChart(
            cropPlanting).GetReportImagePath(
            tempDirectoryPath, defaultImagePath, width: 69, height: 80, dpi);

        swatMapPage.ShowPage = swatMapPage.SwatMapLegendPath != defaultImagePath ||
                               swatMapPage.SwatMapPath != defaultImagePath ||
                               swatMapPage.YieldVariabilityByZoneMapPath != defaultImagePath;
    }
}
